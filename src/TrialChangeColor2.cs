/*
 * Adjusts a particle trail by pass count. Below the lower threshold it emits 100 per second with a
 * 0.5 s lifetime, above it uses the red material at 200, and above the higher threshold emits 300.
 */
using UnityEngine;

public class TrialChangeColor2 : MonoBehaviour 
{
	public Material mMat;
	public Material redMat;
	public ParticleSystem ps;

	void Awake()
	{
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider",BallHitCollider);
		BallHitCollider();
		ps.renderer.material = mMat;
		ps.emissionRate = 100;
		ps.startLifetime = 0.5f;
	}
	
	void PassPlatform(int continueCount)
	{

		if (continueCount > 3*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
		{
			// This tier leaves the material unchanged, so it stays red if an earlier pass set it.
			ps.emissionRate = 300;
			ps.startLifetime = 0.3f;
		}
		else if (continueCount > 2*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
		{
			ps.renderer.material = redMat;
			ps.emissionRate = 200;
			ps.startLifetime = 0.3f;
		}
		else
		{
			ps.emissionRate = 100;
			ps.startLifetime = 0.5f;
		}
	}
	
	void BallHitCollider()
	{
		ps.renderer.material = mMat;

	}
	
	public void BeRed()
	{
		ps.renderer.material = redMat;
	}
}
