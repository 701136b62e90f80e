/*
 * Switches between a normal and a red light point. A pass count above 1 or a game success turns it
 * red, and a collider hit or game start turns it back; nothing changes while isShow is false.
 */
using UnityEngine;

public class BallLightPointChangeColor : MonoBehaviour
{
	public GameObject mLightPoint;
	public GameObject redLightPoint;
	private bool isShow;

	public void Hide()
	{
		redLightPoint.SetActive(false);
		mLightPoint.SetActive(false);
		isShow = false;
	}

	public void Show()
	{
		isShow = true;
		BallHitCollider();
	}

	void Awake()
	{
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider", BallHitCollider);
		
		// At Awake isShow is still false, so this returns at once; the first real look is set when
		// Show calls BallHitCollider.
		BallHitCollider();

		Messenger.AddListener("Messenger_GameSuccess",BeRed);
		Messenger.AddListener("Messenger_StartGame",BallHitCollider);
	}

	void PassPlatform(int continueCount)
	{
		if (!isShow)
		{
			return;
		}

		if (continueCount > 1)
		{
			if (redLightPoint != null)
			{
				redLightPoint.SetActive(true);
				mLightPoint.SetActive(false);
			}
		}
	}

	void BallHitCollider()
	{
		if (!isShow)
		{
			return;
		}

		if (redLightPoint != null)
		{
			redLightPoint.SetActive(false);
			mLightPoint.SetActive(true);
		}
	}


	public void BeRed()
	{
		if (!isShow)
		{
			return;
		}

		if (redLightPoint != null)
		{
			redLightPoint.SetActive(true);
			mLightPoint.SetActive(false);
		}
	}
}
