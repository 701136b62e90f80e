/*
 * Keeps one hidden death effect per DeadEffectType. ChangeDeadEffectType picks one, ShowDeadPS
 * moves this object to the ball and shows that effect 0.8 units above it, and HideDeadPS hides it
 * again.
 */
using UnityEngine;

public class BallDead :MSingleton<BallDead> 
{
	public enum DeadEffectType
	{
		Pop,
		Bomb,
		Skull,
		Mud,
	}
	public GameObject[] deadEffects;
	private DeadEffectType currDeadEffectType;

	public GameObject[] newEffect;

	protected void Awake()
	{
		base.Awake();
		// Slots 2 and 3 (Skull and Mud) are replaced before the hide loop runs.
		if (ABTest.IsNewDeadEffect())
		{
			deadEffects[2] = newEffect[0];
			deadEffects[3] = newEffect[1];
		}

		for (int i = 0; i < deadEffects.Length; i++)
		{
			NGUITools.SetActive(deadEffects[i],false);
		}
	}

	public void ChangeDeadEffectType(DeadEffectType deadEffectType)
	{
		currDeadEffectType = deadEffectType;
	}

	public void ShowDeadPS()
	{
		transform.position = Ball.Instance.transform.position;
		// The enum value indexes deadEffects directly, so the array order must match Pop, Bomb,
		// Skull, Mud.
		NGUITools.SetActive(deadEffects[(int)currDeadEffectType],true);
		deadEffects[(int)currDeadEffectType].transform.position = transform.position + 0.8f*Vector3.up;
	}

	public void HideDeadPS()
	{
		NGUITools.SetActive(deadEffects[(int)currDeadEffectType],false);
	}
}
