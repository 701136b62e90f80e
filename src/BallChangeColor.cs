/*
 * Swaps the ball's material and particle start color between an original and a red look: a long
 * run of passed platforms turns it red, a collider hit restores it, and BeRed and BeOri force
 * either look while subscribed.
 */
using UnityEngine;

public class BallChangeColor : MonoBehaviour
{
	public Material mMat;
	public Material redMat;
	public ParticleSystem ps;

	public Color oriColor;
	public Color redColor;

	public void AddListener()
	{
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider",BallHitCollider);
		
		// Starts from the original look at once instead of waiting for the first hit.
		BallHitCollider();
	}

	public void RemoveListener()
	{
		Messenger.RemoveListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.RemoveListener("Messenger_BallHitCollider", BallHitCollider);

	}

	void PassPlatform(int continueCount)
	{
		// If GetTriggerPlatformCount returns 1, the limit is 2*(1+1)=4, so a count of 5 turns the
		// ball red.
		if (continueCount > 2*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
		{
			if (mMat != null)
			{
				renderer.material = redMat;
			}
			
			if (ps != null)
			{
				ps.startColor = redColor;
			}
		}
	}

	void BallHitCollider()
	{
		if (mMat != null)
		{
			renderer.material = mMat;
		}
		
		if (ps != null)
		{
			ps.startColor = oriColor;
		}
	}

	public void BeRed()
	{
		if (mMat != null)
		{
			renderer.material = redMat;
		}
		
		if (ps != null)
		{
			ps.startColor = redColor;
		}
	}

	public void BeOri()
	{
		if (mMat != null)
		{
			renderer.material = mMat;
		}
		
		if (ps != null)
		{
			ps.startColor = oriColor;
		}
	}
}
