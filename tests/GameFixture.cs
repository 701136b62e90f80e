// The shared start of all tests: one game per process, as the game's singletons keep their first
// instance. It starts as a player does: theme select, Football, Play; the example's scenes and
// prefabs; saves in a fresh temporary folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public const float Dt = 1 / 60f;
	static readonly StringWriter log = new StringWriter();
	static bool started;

	// seen at the start, before any test acts
	public static string SkinAtStart;
	public static DialogDailyBonus FirstBonus;

	public static void Init ()
	{
		if (started) return;
		started = true;
		Console.SetOut(log);
		string saves = Path.Combine(Path.GetTempPath(), "tower-tests-" + Environment.ProcessId);
		Host.PersistentDataPath = saves;
		AppDomain.CurrentDomain.ProcessExit += delegate { Directory.Delete(saves, true); };
		PlayerPrefs.DeleteAll();
		Scenes.Setup();
		Application.LoadLevel(0);
		Run(0.2f);
		Tap("Football");
		Tap("Play");
		Run(0.1f);
		SkinAtStart = Skin().name;
		FirstBonus = UnityEngine.Object.FindObjectOfType<DialogDailyBonus>();
	}

	// Steps frames until the time is up or the condition holds; with play, the example's player swipes.
	public static bool Run (float seconds, Func<bool> until = null, bool play = false, float dt = Dt)
	{
		for (float t = 0; t < seconds; t += dt) {
			if (until != null && until()) return true;
			if (play) Player.Frame();
			Host.Step(dt);
		}
		return until != null && until();
	}

	// Waits in coarse frames, for timers and screens (the physics sweeps each move, so no key is missed).
	public static bool Wait (float seconds, Func<bool> until = null) { return Run(seconds, until, false, 0.1f); }

	// Plays as the example's player does: 'P' through gaps, 'F' onto a fail key.
	public static bool Play (char want, Func<bool> until, float seconds = 60)
	{
		Player.want = want;
		return Run(seconds, until, true);
	}

	public static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " expected, got " + actual);
	}

	public static GameObject Find (string name) { return GameObject.Find(name); }

	public static void Tap (string name) { Find(name).SendMessage("OnClick"); }

	public static void Key (KeyCode key)
	{
		Host.PressKey(key);
		Run(0.05f);
	}

	// Starts a level as the transition does, once what the last test left has settled.
	public static void StartLevel (int level, int seed = 1)
	{
		Run(3.5f, null, false, 0.25f);
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", level);
		Messenger.Broadcast("Messenger_StartGame");
	}

	// Runs until the ball strikes a key (a strike ends any run of passes left from before).
	public static bool Land (float seconds = 2)
	{
		bool hit = false;
		Callback strike = () => hit = true;
		Messenger.AddListener("Messenger_BallHitCollider", strike);
		Run(seconds, () => hit);
		Messenger.RemoveListener("Messenger_BallHitCollider", strike);
		return hit;
	}

	public static Transform Ball { get { return global::Ball.Instance.transform; } }
	public static Rigidbody Body { get { return global::Ball.Instance.GetComponent<Rigidbody>(); } }
	public static int Score { get { return UIFrame.UIManager.Instance.GetCurrScore(); } }

	// the level's platforms still standing, top first
	public static System.Collections.Generic.List<Transform> Platforms () { return Player.Platforms(); }

	// picks a ball skin as the select screen and BallsManager do
	public static void Select (int id) { Messenger.Broadcast<int>("Messenger_ChangeSelectBall", id); }

	// the ball skin shown
	public static Transform Skin ()
	{
		foreach (Transform t in Find("Skins").transform.GetComponentsInChildren<Transform>())
			if (t.parent.name == "Skins") return t;
		return null;
	}

	// what the game and its Android side printed
	public static int Mark { get { return log.GetStringBuilder().Length; } }
	public static string Since (int mark) { return log.GetStringBuilder().ToString(mark, Mark - mark); }
}

// Each test fails too when a script threw or the engine logged an error or warning (it only logs them).
public abstract class GameTest : IDisposable
{
	readonly int first;
	int mark;

	protected GameTest ()
	{
		Game.Init();
		first = mark = Game.Mark;
	}

	// what was printed since the test began, or since its level started
	protected string Log { get { return Game.Since(mark); } }

	protected void StartLevel (int level, int seed = 1)
	{
		Game.StartLevel(level, seed);
		mark = Game.Mark;
	}

	public void Dispose () { Assert.DoesNotMatch("(?m)^(Exception|Error|Warning): ", Game.Since(first)); }
}
