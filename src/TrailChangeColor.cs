/*
 * Tints the assigned trail material red once the pass count exceeds 1 or BeRed is called, and back
 * to the original color on a collider hit.
 */
using UnityEngine;

public class TrailChangeColor : MonoBehaviour
{
	public Material mMat;
	public Color oriColor;
	public Color redColor;

	void Awake()
	{
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider",BallHitCollider);
		BallHitCollider();
	}

	void PassPlatform(int continueCount)
	{
		if (continueCount > 1)
		{
			if (mMat != null)
			{
				mMat.SetColor("_TintColor",redColor);
			}
		}
	}

	void BallHitCollider()
	{
		if (mMat != null)
		{
			mMat.SetColor("_TintColor",oriColor);
		}
	}

	public void BeRed()
	{
		if (mMat != null)
		{
			mMat.SetColor("_TintColor",redColor);
		}
	}
}
