// Starts the game headless and plays as a user would: theme select, swipes, bounces, passes,
// deaths, a revive, wins, the next levels, the rate prompt, the daily bonus, the R/D/Escape keys, quit.
// Lines starting with "*" are the player's view; the rest is what the game and its Android side print,
// less the lines it repeats over and over (see Folding).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	const float Dt = 1 / 60f;

	static bool started, failed, won;
	static int passes, lastPasses, bestRun, bounces;

	public static void Main ()
	{
		Folding log = new Folding(Console.Out);
		Console.SetOut(log);
		Scenes.Setup();
		int first = PlayerPrefsManger.CURRLEVEL;
		UnityEngine.Random.InitState(first);
		Say("Game starts at level " + first + " (saves: " + Application.persistentDataPath + ")");

		Application.LoadLevel(0);
		Run(0.3f);
		bool football = first % 2 == 1;
		Say("theme select: taps " + (football ? "Football" : "Basketball") + ", then Play");
		Tap(football ? "Football" : "Basketball");
		Tap("Play");
		Say("scene " + Application.loadedLevel + " loaded, theme " + ChangeScene.themeType + ", ball " + PlayerPrefsManger.GetBallID);
		Listen();

		Run(0.2f);
		DialogDailyBonus bonus = UnityEngine.Object.FindObjectOfType<DialogDailyBonus>();
		if (bonus != null) {
			int coins = DoodlePref.Instance.GetUserCoins();
			Say("daily bonus dialog is open: taps today's reward");
			bonus.buttonBonus[Platform.GetBonusCount() % 7].gameObject.SendMessage("OnClick");
			Say("coins " + coins + " -> " + DoodlePref.Instance.GetUserCoins());
		} else {
			Say("no daily bonus left today");
		}
		Say("test panel: taps Show BannerAds");
		Host.ClickGUI("Show BannerAds");
		Flick();

		// a death and a revive on the first level; two deaths and a restart on the second
		for (int level = 0; level < 5; level++) {
			if (!PlayLevel(level == 0 ? 1 : level == 1 ? 2 : 0)) {
				Say("stuck, stopping");
				break;
			}
			if (DoodlePref.Instance.IsSoundOn) {
				Say("settings: the player turns sound effects off");
				DoodlePref.Instance.IsSoundOn = false;
			}
			NextLevel();
		}

		Player.want = ' ';
		Say("presses R: rate dialog");
		Key(KeyCode.R);
		Say("rate dialog open: taps close");
		GameObject.Find("dialogRate(Clone)/close").SendMessage("OnClick");
		Run(0.1f);
		Say("presses D: daily bonus dialog");
		Key(KeyCode.D);
		Say("daily bonus dialog " + (GameObject.Find("dialogDailyBonus(Clone)") != null ? "open" : "missing") + ", presses Escape");
		Key(KeyCode.Escape);
		Say("daily bonus dialog " + (GameObject.Find("dialogDailyBonus(Clone)") != null ? "still open" : "closed") + ", presses Escape again");
		Key(KeyCode.Escape);
		Say("exit dialog " + (GameObject.Find("dialogExit(Clone)") != null ? "open" : "missing"));

		Say("switches to another app and back");
		Send("OnApplicationFocus", false);
		Send("OnApplicationPause", true);
		Send("OnApplicationFocus", true);
		Run(0.5f);
		Say("quits at level " + PlayerPrefsManger.CURRLEVEL + ", best score " + PlayerPrefsManger.BESTSCORE_STORY + ", coins " + DoodlePref.Instance.GetUserCoins());
		Send("OnApplicationQuit", null);
		log.Summary();
	}

	static void Say (string text) { Console.WriteLine("* " + text); }

	// The game's messages, watched to tell the story.
	static void Listen ()
	{
		Messenger.AddListener("Messenger_StartGame", delegate {
			started = true;
			passes = lastPasses = bestRun = bounces = 0;
			Say("Level " + PlayerPrefsManger.CURRLEVEL + " starts: " + Player.Platforms().Count + " platforms");
		});
		Messenger.AddListener<int>("Messenger_PassPlatform", delegate (int combo) {
			passes++;
			bestRun = Math.Max(bestRun, combo + 1);
		});
		Messenger.AddListener("Messenger_BallHitPlatform", delegate {
			bounces++;
			Flush("bounces on a key");
		});
		Messenger.AddListener("Messenger_GameFail", delegate {
			failed = true;
			Flush("lands");
			Say("  hits a fail key: game over after " + Platforms(passes) + ", score " + Score());
		});
		Messenger.AddListener("Messenger_Revive", delegate { Say("  revived by the rewarded video"); });
		Messenger.AddListener("Messenger_GameSuccess", delegate {
			won = true;
			Flush("lands");
			Say("  lands on the success platform: level won, " + passes + " platforms passed in " + bounces
				+ " bounces, longest fall " + bestRun + ", score " + Score() + ", best " + PlayerPrefsManger.BESTSCORE_STORY);
		});
		Messenger.AddListener<int>("Messenger_GetNewBall", delegate (int id) { Say("  new ball unlocked: " + DataManager.GetBallSkinByID(id).prefab); });
		Messenger.AddListener("Messenger_OpenRateUI", delegate { Say("  the rate prompt opens (time stops)"); });
		Messenger.AddListener("Messenger_OpenTransitionUI", delegate { Say("  the transition slides in"); });
	}

	// one line per fall: the platforms passed since the last landing
	static void Flush (string how)
	{
		int n = passes - lastPasses;
		lastPasses = passes;
		if (n > 0) Say("  falls through " + Platforms(n) + (n > 1 ? " in a row, " : ", ") + how + "; score " + Score());
	}

	static string Platforms (int n) { return n + (n == 1 ? " platform" : " platforms"); }

	static int Score () { return UIFrame.UIManager.Instance.GetCurrScore(); }

	// Steps frames (the player acting before each) until the time is up or the condition holds.
	static bool Run (float seconds, Func<bool> until = null)
	{
		for (float t = 0; t < seconds; t += Dt) {
			if (until != null && until()) return true;
			Player.Frame();
			Host.Step(Dt);
		}
		return until != null && until();
	}

	static void Tap (string name) { GameObject.Find(name).SendMessage("OnClick"); }

	static void Key (KeyCode key)
	{
		Host.PressKey(key);
		Run(0.1f);
	}

	// what the engine sends every object when the app loses focus, pauses or quits
	static void Send (string message, object value)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	// The first swipe is a quick flick: the tower keeps turning after the finger lifts.
	static void Flick ()
	{
		Transform tower = GameObject.Find("Tower").transform;
		GameObject touch = GameObject.Find("TouchArea");
		float before = tower.localEulerAngles.y;
		Host.SetMouse(new Vector3(300, 300, 0), true);
		touch.SendMessage("OnPress", true);
		for (int i = 1; i <= 3; i++) {
			Host.SetMouse(new Vector3(300 - 20 * i, 300, 0), true);
			touch.SendMessage("OnDrag", new Vector2(-20, 0));
			Host.Step(Dt);
		}
		float lifted = tower.localEulerAngles.y;
		Host.SetMouse(new Vector3(236, 300, 0), false);
		touch.SendMessage("OnPress", false);
		Say(string.Format("flicks the tower: it turns {0:F0} degrees under the finger", Math.Abs(Player.Delta(before, lifted))));
		Run(1.5f);
		Say(string.Format("the tower turned {0:F0} degrees more after the finger lifted", Math.Abs(Player.Delta(lifted, tower.localEulerAngles.y))));
	}

	// Plays the current level until it is won; dies on purpose as often as asked (the first death is
	// revived, a second is restarted). False if it gets stuck.
	static bool PlayLevel (int deathsWanted)
	{
		int died = 0;
		won = false;
		for (int tries = 0; !won; tries++) {
			if (tries == 8) return false;
			Player.want = died < deathsWanted ? 'F' : 'P';
			if (!failed) {
				if (Player.want == 'F') Say("  (the player aims for a fail key)");
				if (!Run(300, () => failed || won)) return false;
				if (won) break;
			}
			failed = false;
			died++;
			Run(0.5f);
			GameObject revive = GameObject.Find("ReviveBtn");
			if (revive != null) {
				Say("  dead screen: taps Revive (watches a rewarded video)");
				revive.SendMessage("OnClick");
				Run(0.2f);
			} else {
				Say("  dead screen: no revive left on this level, taps Restart");
				started = false;
				GameObject.Find("RestartBtn").SendMessage("OnClick");
				if (!Run(5, () => started)) return false;
			}
		}
		return true;
	}

	// Success screen: answers the rate prompt if it opens, then taps the next-level button once it
	// has faded in; the transition (and an interstitial when due) leads to the next level.
	static void NextLevel ()
	{
		started = false;
		Run(10, () => GameObject.Find("RateUI") != null || NextButton() != null && NextButton().collider.enabled);
		if (GameObject.Find("RateUI") != null) {
			Say("  rate prompt: timeScale " + Time.timeScale + ", taps Rate");
			GameObject.Find("RateBtn").SendMessage("OnClick");
			Say("  timeScale back to " + Time.timeScale);
			Run(10, () => NextButton() != null && NextButton().collider.enabled);
		}
		SuccessUI ui = UnityEngine.Object.FindObjectOfType<SuccessUI>();
		Say("  success screen: " + ui.level.text + ", score " + ui.currScore.text + ", " + ui.bestScoreLabel.text + "; taps Next Level");
		NextButton().SendMessage("OnClick");
		Run(10, () => started);
	}

	static GameObject NextButton () { return GameObject.Find("NextLevelBtn"); }
}

// Leaves out a game line that repeats (long numbers aside) a line of the same or the previous frame,
// such as a check the game polls every frame, and counts what it left out.
sealed class Folding : TextWriter
{
	readonly TextWriter output;
	readonly StringBuilder line = new StringBuilder();
	readonly Dictionary<string, int> lastFrame = new Dictionary<string, int>();
	readonly Dictionary<string, int> left = new Dictionary<string, int>();

	public Folding (TextWriter output) { this.output = output; }

	public override Encoding Encoding { get { return output.Encoding; } }

	public override void Write (char c)
	{
		if (c == '\n') {
			Line(line.ToString());
			line.Clear();
		} else if (c != '\r') {
			line.Append(c);
		}
	}

	void Line (string text)
	{
		string key = Regex.Replace(text, "[0-9]+\\.[0-9]+|[0-9]{3,}", "#");
		if (!text.StartsWith("*") && lastFrame.TryGetValue(key, out int frame) && Time.frameCount - frame <= 1) {
			left[key] = left.TryGetValue(key, out int n) ? n + 1 : 1;
		} else {
			output.WriteLine(text);
		}
		lastFrame[key] = Time.frameCount;
	}

	public void Summary ()
	{
		foreach (KeyValuePair<string, int> pair in left)
			output.WriteLine("(left out " + pair.Value + " repeats of: " + pair.Key + ")");
	}
}
