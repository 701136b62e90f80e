/*
 * Keeps one trail object per TrailType and shows only the selected one. On game start or revive it
 * hides that trail and shows it again 0.5 s later through Invoke.
 */
using UnityEngine;

public class BallTrail :MSingleton<BallTrail> 
{
	public enum TrailType
	{
		/// <summary>
		/// None is -1 so the other types start at 0 and index trailRenderers directly.
		/// </summary>
		None = -1,
		Blue,
		Green,
		Brown,
		PS_Yellow,
		Cheese,
		BrownBrown,
	}

	public GameObject[] trailRenderers;
	private TrailType currType;

	public TrailChangeColor trailChangeColor;

	void Awake()
	{
		base.Awake();
		for (int i = 0; i < trailRenderers.Length; i++)
		{
			NGUITools.SetActive(trailRenderers[i],false);
		}

		Messenger.AddListener("Messenger_StartGame",InvokeShowCurrTrail);
		Messenger.AddListener("Messenger_Revive",InvokeShowCurrTrail);
	}

	public void SelectTrail(TrailType type)
	{
		// Returning on the same type keeps a pending re-show intact; a new type cancels it.
		if (type == currType)
		{
			return;
		}
		CancelInvoke();

		if (currType != TrailType.None)
		{
			NGUITools.SetActive(trailRenderers[(int)currType],false);
		}

		if (type != TrailType.None)
		{
			NGUITools.SetActive(trailRenderers[(int)type],true);
		}
		
		currType = type;
	}

	void InvokeShowCurrTrail()
	{
		if (currType == TrailType.None)
		{
			return;
		}
		CancelInvoke("InvokeMethod");
		Invoke("InvokeMethod",0.5f);
		NGUITools.SetActive(trailRenderers[(int)currType],false);
	}

	void InvokeMethod()
	{
		NGUITools.SetActive(trailRenderers[(int)currType],true);
	}

	public void BeRed()
	{
		trailChangeColor.BeRed();
	}
}
