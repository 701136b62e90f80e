using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds each level's platforms under the tower from PlatformPath and tracks the current
/// platform, the next one the ball must get past.
/// </summary>
public class PlatformManager : MSingleton<PlatformManager> {

	public Material pianoKeyBeHitMat;
	public Material pianoKeyOriMat;
	public AnimationCurve pianoKeyAnimaCurve;
	public AnimationCurve pianoLightLineAnimaCurve;
	public Color[] lightLineColorArr;
	public AnimationCurve platformRotateCurve;

	// The tower PlatformControl turns (its platformTrans); platforms are built under it.
	public Transform platformTrans;
	public float platformSpacing = 10;

	const string poolName = "Pool_Platform";

	static System.Func<string>[] tierPaths = {
		PlatformPath.GetStartPath, PlatformPath.GetEasyPath, PlatformPath.GetNormalPath,
		PlatformPath.GetHardPath, PlatformPath.GetVeryHardPath
	};

	// First platform, the level's platforms, then the success platform, top to bottom.
	List<Transform> platforms = new List<Transform>();
	List<Transform> dropEffects = new List<Transform>();
	Transform cylinder;
	Transform struckPlatform;
	int currIndex;

	protected override void Awake ()
	{
		base.Awake ();
		Messenger.AddListener ("Messenger_StartGame", StartGame);
		Messenger.AddListener ("Messenger_GameSuccess", Success);
		Messenger.AddListener<int, bool> ("Messenger_PassPlatform_Shock", SuperBreak);
	}

	public int GetTriggerPlatformCount ()
	{
		return 1;
	}

	public static Vector3 GetCurrPlatformPos ()
	{
		return Instance.platforms [Instance.currIndex].position;
	}

	/// <summary>
	/// Share of the level passed: 0 on the first platform, 1 once only the success platform is left.
	/// </summary>
	public float GetProcess {
		get { return (float)currIndex / (platforms.Count - 1); }
	}

	void StartGame ()
	{
		ClearLevel ();
		int level = PlayerPrefsManger.CURRLEVEL;
		cylinder = Spawn (PlatformPath.GetCylinderPath (), 0, 0);
		AddPlatform (PlatformPath.GetFirstPlatformPath (), 0);
		// Level n has 8 + 2n platforms between the first and the success one (at most 40), and its
		// i-th (from 0) is drawn from tier (i + n) / 8: start, easy, normal, hard, then very hard.
		int count = Mathf.Min (8 + 2 * level, 40);
		for (int i = 0; i < count; i++) {
			Transform t = AddPlatform (tierPaths [Mathf.Min ((i + level) / 8, 4)] (), Random.Range (0f, 360f));
			// About one platform in ten carries a speed-up prop (Born checks whether props are on).
			if (Random.Range (0, 10) == 0) {
				PlatformProp_Acc.Instance.Born (t);
			}
		}
		AddPlatform (PlatformPath.GetLastPlatformPath (), 0);
		currIndex = 0;
		struckPlatform = null;
	}

	Transform AddPlatform (string path, float angle)
	{
		Transform t = Spawn (path, -platforms.Count * platformSpacing, angle);
		// A reused platform may have been smashed by a super break.
		foreach (Collider c in t.GetComponentsInChildren<Collider> (true)) {
			c.enabled = true;
		}
		platforms.Add (t);
		StaveController.Instance.BornCylinders (cylinder);
		return t;
	}

	Transform Spawn (string path, float y, float angle)
	{
		Transform t = PoolController.Instance.SpawnItem (path, poolName);
		t.parent = platformTrans;
		t.localPosition = Vector3.up * y;
		t.localRotation = Quaternion.Euler (Vector3.up * angle);
		return t;
	}

	void ClearLevel ()
	{
		for (int i = 0; i < dropEffects.Count; i++) {
			PoolManager.Pools ["Pool_Particle"].Despawn (dropEffects [i]);
		}
		dropEffects.Clear ();
		for (int i = 0; i < platforms.Count; i++) {
			foreach (PianoKey key in platforms [i].GetComponentsInChildren<PianoKey> (true)) {
				key.DestroyPlatform ();
			}
			PoolManager.Pools [poolName].Despawn (platforms [i]);
		}
		platforms.Clear ();
		if (cylinder != null) {
			PoolManager.Pools [poolName].Despawn (cylinder);
			cylinder = null;
		}
		StaveController.Instance.DespawnAllCylinders ();
		PlatformProp_Acc.Instance.DespawnAll ();
	}

	/// <summary>
	/// false: the ball got past the current platform, which breaks; the next one becomes current.
	/// true: the ball struck the current platform (a super break smashes it right after).
	/// </summary>
	public void HitPlatform (bool isHit)
	{
		if (isHit) {
			struckPlatform = platforms [currIndex];
			return;
		}
		if (currIndex == platforms.Count - 1) {
			return;
		}
		platforms [currIndex].gameObject.SetActive (false);
		currIndex++;
		StaveController.Instance.MoveCylinders ();
	}

	// A super break turns off the struck platform's keys so the ball falls through it; the pass
	// is counted when the ball gets below it.
	void SuperBreak (int count, bool isShock)
	{
		foreach (Collider c in struckPlatform.GetComponentsInChildren<Collider> ()) {
			c.enabled = false;
		}
	}

	/// <summary>
	/// A trigger more than half a spacing below the current platform belongs to a lower one: the
	/// platforms the ball got past unseen are passed first.
	/// </summary>
	public void CheckBeforeTrigger (Vector3 pos)
	{
		while (currIndex < platforms.Count - 1 && pos.y < GetCurrPlatformPos ().y - platformSpacing / 2) {
			Ball.Instance.PassPlatform ();
		}
	}

	public void PlatformPlayAnimation ()
	{
		foreach (PlatformPartAnimator part in platforms [currIndex].GetComponentsInChildren<PlatformPartAnimator> ()) {
			part.Play ();
		}
	}

	// The drop effect sits under a key of its platform and goes back to its pool with it.
	public void SpawnDropEffect (Transform t)
	{
		dropEffects.Add (t);
	}

	void Success ()
	{
		ParticleSystemController.Instance.ShowGoalEffect (platforms [platforms.Count - 1]);
	}
}
