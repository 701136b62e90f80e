/*
 * Swaps between two trail renderers. The red one is enabled past a pass threshold or on BeRed, and
 * the normal one on a collider hit or game start.
 */
using UnityEngine;

public class TrailChangeColor1 : MonoBehaviour
{
	public TrailRenderer redTR;
	public TrailRenderer mTR;
	
	void Awake()
	{
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider",BallHitCollider);
		BallHitCollider();

		Messenger.AddListener("Messenger_StartGame",BallHitCollider);
	}

	void PassPlatform(int continueCount)
	{
		// With GetTriggerPlatformCount at 0 the limit is 2, so a run of 3 switches to the red
		// trail.
		if (continueCount > 2*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
		{
			if (redTR != null)
			{
				redTR.enabled = true;
				mTR .enabled= false;
			}
		}
	}

	void BallHitCollider()
	{
		if (redTR != null)
		{
			redTR.enabled = false;
			mTR.enabled = true;
		}
	}


	public void BeRed()
	{
		if (redTR != null)
		{
			redTR.enabled = true;
			mTR.enabled = false;
		}
	}
}
