/*
 * Drives the staged speed-up particle effects of the current ball. SelectType stores which effect
 * index each of the four stages uses, and None disables a stage. Each passed platform compares the
 * run count with a multiple of the trigger count and shows the stages it has reached. A collider
 * hit or game start hides all four stages, and Awake hides every effect object, so a stage appears
 * only after its threshold is passed.
 */
using UnityEngine;

public class BallParticle :MSingleton<BallParticle>
{
	private Transform fire01;
	private bool isShowFire01;


	public enum SpeedUp01Type
	{
		/// <summary>
		/// None is -1 so that the other values start at 0 and can index the matching effects array.
		/// </summary>
		None = -1,
		Fire,
	}

	public enum SpeedUp02Type
	{
		None = -1,
		FireSmoke,
	}

	public enum SpeedUp03Type
	{
		None = -1,
		LargeFireSmoke,
	}

	public enum SpeedUp04Type
	{
		None = -1,
		LargeFireSmokeLight,
	}

	/// <summary>
	/// Each array is indexed by its stage enum value, so a selected stage reads index 0 and its
	/// array needs an entry there.
	/// </summary>
	public GameObject[] speedUp01Effects;
	public GameObject[] speedUp02Effects;
	public GameObject[] speedUp03Effects;
	public GameObject[] speedUp04Effects;

	private SpeedUp01Type currSpeedUp01Type;
	private SpeedUp02Type currSpeedUp02Type;
	private SpeedUp03Type currSpeedUp03Type;
	private SpeedUp04Type currSpeedUp04Type;

	public ParticleSystem circlePS;
	private bool isPlayCirclePS;

	void Awake()
	{
		base.Awake();
		Messenger.AddListener<int>("Messenger_PassPlatform", PassPlatform);
		Messenger.AddListener("Messenger_BallHitCollider",HideParticle);
		for (int i = 0; i < speedUp01Effects.Length; i++)
		{
			NGUITools.SetActive(speedUp01Effects[i].gameObject,false);
		}
		for (int i = 0; i < speedUp02Effects.Length; i++)
		{
			NGUITools.SetActive(speedUp02Effects[i].gameObject,false);
		}
		for (int i = 0; i < speedUp03Effects.Length; i++)
		{
			NGUITools.SetActive(speedUp03Effects[i].gameObject,false);
		}
		for (int i = 0; i < speedUp04Effects.Length; i++)
		{
			NGUITools.SetActive(speedUp04Effects[i].gameObject,false);
		}
		
		Messenger.AddListener("Messenger_StartGame",HideParticle);
	}

	/// <summary>
	/// This only stores the choices; nothing is shown until the next pass or ShowAllParticle.
	/// </summary>
	public void SelectType(SpeedUp01Type speedUp01Type,
	                       SpeedUp02Type speedUp02Type,
	                       SpeedUp03Type speedUp03Type,
	                       SpeedUp04Type speedUp04Type)
	{
		currSpeedUp01Type = speedUp01Type;
		currSpeedUp02Type = speedUp02Type;
		currSpeedUp03Type = speedUp03Type;
		currSpeedUp04Type = speedUp04Type;
	}

	void PassPlatform(int continuousCount)
	{
		if (currSpeedUp01Type != SpeedUp01Type.None)
		{
			// The thresholds grow by stage. With GetTriggerPlatformCount at 1 the limits are 2, 4,
			// 6 and 8, so a run of 5 turns on stage 1 and then stage 2, which replaces it.
			if (continuousCount > 1*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
			{
				NGUITools.SetActive(speedUp01Effects[(int)currSpeedUp01Type],true);
			}
		}

		if (currSpeedUp02Type != SpeedUp02Type.None)
		{
			if (continuousCount > 2*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
			{
				NGUITools.SetActive(speedUp02Effects[(int)currSpeedUp02Type],true);
				// Stages 2 and 3 each hide the stage below when they turn on.
				if (currSpeedUp01Type != SpeedUp01Type.None)
				{
					NGUITools.SetActive(speedUp01Effects[(int)currSpeedUp01Type],false);
				}
			}
		}

		if (currSpeedUp03Type != SpeedUp03Type.None)
		{
			if (continuousCount > 3*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
			{
				NGUITools.SetActive(speedUp03Effects[(int)currSpeedUp03Type],true);
				if (currSpeedUp02Type != SpeedUp02Type.None)
				{
					NGUITools.SetActive(speedUp02Effects[(int)currSpeedUp02Type],false);
				}
			}
		}
		
		if (currSpeedUp04Type != SpeedUp04Type.None)
		{
			if (continuousCount > 4*(PlatformManager.Instance.GetTriggerPlatformCount() + 1))
			{
				NGUITools.SetActive(speedUp04Effects[(int)currSpeedUp04Type],true);
				if (currSpeedUp03Type != SpeedUp03Type.None)
				{
				}
			}
		}
	}

	/// <summary>
	/// Shows every selected stage at once without checking any threshold.
	/// </summary>
	public void ShowAllParticle()
	{
		if (currSpeedUp01Type != SpeedUp01Type.None)
		{
			NGUITools.SetActive(speedUp01Effects[(int)currSpeedUp01Type],true);
		}
		
		if (currSpeedUp02Type != SpeedUp02Type.None)
		{
			NGUITools.SetActive(speedUp02Effects[(int)currSpeedUp02Type],true);
		}
		
		if (currSpeedUp03Type != SpeedUp03Type.None)
		{
			NGUITools.SetActive(speedUp03Effects[(int)currSpeedUp03Type],true);
		}
		
		if (currSpeedUp04Type != SpeedUp04Type.None)
		{
			NGUITools.SetActive(speedUp04Effects[(int)currSpeedUp04Type],true);
		}
	}

	/// <summary>
	/// Runs on collider hit and game start; a stage set to None is skipped because it has no index.
	/// </summary>
	void HideParticle()
	{
		if (currSpeedUp01Type != SpeedUp01Type.None)
		{
			NGUITools.SetActive(speedUp01Effects[(int)currSpeedUp01Type],false);
		}
		
		if (currSpeedUp02Type != SpeedUp02Type.None)
		{
			NGUITools.SetActive(speedUp02Effects[(int)currSpeedUp02Type],false);
		}
		
		if (currSpeedUp03Type != SpeedUp03Type.None)
		{
			NGUITools.SetActive(speedUp03Effects[(int)currSpeedUp03Type],false);
		}
		
		if (currSpeedUp04Type != SpeedUp04Type.None)
		{
			NGUITools.SetActive(speedUp04Effects[(int)currSpeedUp04Type],false);
		}
	}
}
