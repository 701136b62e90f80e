// Screens, dialogs, keys, skins, fitting, tuning panels and the effect scripts.
using System.Collections.Generic;
using System.Linq;
using Doodle;
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	[Fact]
	public void ThemeSelectThenPlay_LoadsTheGame ()
	{
		// By the time the test runs, scene 1 is loaded.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Game.Find("Play"));                   // the select screen is gone
		Assert.NotNull(Game.Find("Platform"));            // the Android bridge is kept
		Assert.Equal(ThemeType.football01, ThemeManager.Instance.themeType);
		Assert.Equal("Ball05(Clone)", Game.SkinAtStart);  // Football picks ball 5
		Assert.NotEmpty(Game.Platforms());
	}

	[Fact]
	public void RatePrompt_ConditionsRateUITimeScale_DoodleDialogRate ()
	{
		RateController rate = RateController.Instance;
		StartLevel(3);
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 0);
		Assert.False(rate.CheckCondition());               // level 3, low scores
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 30000);
		Assert.True(rate.CheckCondition());                // a best of 30000 asks, once ever
		Assert.False(rate.CheckCondition());
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 0);
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", 5);
		Messenger.Broadcast("Messenger_GameSuccess");     // level 5 won: past level 5 asks
		// Wait up to 3.5 seconds for the rate screen after the win.
		Assert.True(Game.Wait(3.5f, () => Game.Find("RateUI") != null));
		// The rate screen pauses time, and the next-level button stays hidden while it is up.
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Game.Find("NextLevelBtn"));
		Game.Tap("RateBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Android: internalRating()", Log);
		Assert.Contains("\"Button_Clicks\", \"Event_UI\", \"Rate_Sure\"", Log);
		// Within 1.5 seconds the rate screen closes and the next-level button appears.
		Assert.True(Game.Wait(1.5f, () => Game.Find("RateUI") == null && Game.Find("NextLevelBtn") != null));
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", 9);
		Assert.False(rate.CheckCondition());               // rated: never again
		Assert.Equal(1, PlayerPrefs.GetInt("Rate_IsClickRateBtn"));

		// The R key opens the dialog version of the rating prompt.
		Game.Key(KeyCode.R);
		DialogRate dialog = Object.FindObjectOfType<DialogRate>();
		Assert.Equal("Mask02", dialog.transform.Find("ColliderBg").GetComponent<UISprite>().spriteName);
		dialog.transform.Find("rate").gameObject.SendMessage("OnClick");
		Game.Run(Game.Dt);
		Assert.True(dialog == null);
		// One rating call comes from the rate screen and one from this dialog.
		Assert.Equal(2, Log.Split("internalRating").Length - 1);
	}

	[Fact]
	public void BallSkins_UnlockProgress_SelectSpawnsSkinAndItsParts ()
	{
		StartLevel(1);
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 0);
		PlayerPrefsManger.SetBallData(19, new BallData(0, false));
		PlayerPrefsManger.SetBestScore_story(40);         // a new best reports to BallsManager
		Assert.Equal(40, PlayerPrefsManger.GetBallData(19).process);
		Assert.False(PlayerPrefsManger.GetBallData(19).isCompleted);   // 100 to unlock

		Transform skins = Game.Find("Skins").transform;
		Game.Select(9);
		Transform nine = Game.Skin(), trail = Game.Find("BallSelect").transform.Find("trail");   // its trail follows the ball
		Game.Select(6);
		Transform six = Game.Skin();
		Assert.Equal("Ball06(Clone)", six.name);
		// Selecting another ball hides the previous skin instead of destroying it.
		Assert.False(nine.gameObject.activeSelf);
		Assert.Same(nine, trail.parent);                    // and goes back with its skin
		BallLightPoint points = BallLightPoint.Instance;
		// Ball 6 lights the yellow point, not the rabbit one, and shows no trail renderers.
		Assert.True(points.yellowLightPoint.activeSelf);
		Assert.False(points.rabbitLightPoint.activeSelf);
		Assert.DoesNotContain(BallTrail.Instance.trailRenderers, t => t.activeSelf);
		BallDead.Instance.ShowDeadPS();
		Assert.True(BallDead.Instance.newEffect[0].activeSelf);   // a skull, in its new look
		BallDead.Instance.HideDeadPS();
		Transform spin = Game.Find("Spin").transform;
		Game.Run(0.1f);
		Assert.NotEqual(Quaternion.identity, spin.localRotation);   // ball 6 rolls as it falls

		Game.Select(5);
		Assert.Same(skins.Find("Ball05(Clone)"), Game.Skin());      // made once, shown again
		Assert.False(six.gameObject.activeSelf);
		// Ball 5 switches to the rabbit light point, and its spin is reset to no rotation.
		Assert.True(points.rabbitLightPoint.activeSelf);
		Assert.Equal(Quaternion.identity, spin.localRotation);
		Assert.Same(nine, trail.parent);                    // a skin with no trail leaves it there
		Game.Select(9);
		Assert.Same(Game.Find("BallSelect").transform, trail.parent);   // found again, though hidden
	}

	[Fact]
	public void DailyBonus_ShownOnceAfterLoading_ClaimGivesCoinsAndStreak ()
	{
		// This is the dialog opened at launch. It appears after the fake loading screen is hidden.
		DialogDailyBonus first = Game.FirstBonus;
		Assert.NotNull(first);
		Assert.Contains("Android: internalHideFakeLoading()", Game.Since(0));
		Game.Run(0.1f);
		Assert.Single(Object.FindObjectsOfType<DialogDailyBonus>());   // once a run, though unclaimed
		int coins = DoodlePref.Instance.GetUserCoins();
		first.buttonBonus[0].gameObject.SendMessage("OnClick");   // day 1
		// Day 1 pays 100 coins and stores a streak count of 0. The -1 default tells an unset key
		// apart.
		Assert.Equal(coins + 100, DoodlePref.Instance.GetUserCoins());
		Assert.Equal(0, PlayerPrefs.GetInt("BonusCount", -1));
		Assert.Equal(-1, Platform.GetBonusCount());              // claimed today
		Game.Run(0.2f);
		Assert.True(first == null);

		// D opens another bonus dialog. The claimed first button and the next one use different
		// sprites, and clicking the claimed one closes the dialog without paying again.
		Game.Key(KeyCode.D);
		DialogDailyBonus again = Object.FindObjectOfType<DialogDailyBonus>();
		Assert.Equal("beijing2", again.buttonBonus[0].GetComponent<UISprite>().spriteName);
		Assert.Equal("beijing0", again.buttonBonus[1].GetComponent<UISprite>().spriteName);
		again.buttonBonus[0].gameObject.SendMessage("OnClick");
		Game.Run(Game.Dt);
		Assert.True(again == null);
		Assert.Equal(coins + 100, DoodlePref.Instance.GetUserCoins());
	}

	[Fact]
	public void Keys_DAndROpenDialogs_EscapeClosesTopThenOpensExit ()
	{
		Game.Key(KeyCode.D);
		// The dialog opened by D is the one that is not the launch bonus.
		DialogDailyBonus bonus = Object.FindObjectsOfType<DialogDailyBonus>().Single(d => d != Game.FirstBonus);
		// Each Escape closes the topmost dialog. Once none is left, Escape opens the exit dialog.
		Game.Key(KeyCode.Escape);
		Assert.True(bonus == null);
		Game.Key(KeyCode.R);
		DialogRate rate = Object.FindObjectOfType<DialogRate>();
		Assert.NotNull(rate);
		Game.Key(KeyCode.Escape);
		Assert.True(rate == null);
		Assert.Null(Game.Find("dialogExit(Clone)"));
		Game.Key(KeyCode.Escape);
		GameObject exit = Game.Find("dialogExit(Clone)");
		Assert.NotNull(exit.transform.Find("ColliderBg"));   // the dark background takes the touches
		// Dismiss deactivates the exit dialog rather than destroying it.
		exit.GetComponent<Dialog>().Dismiss();
		Assert.False(exit.activeSelf);
	}

	[Fact]
	public void ScreenFitting_WideAndTallScreens ()
	{
		var uis = UIFrame.UIManager.Instance.uis;
		GameObject top = uis.OfType<GameUI>().Single().transform.Find("Top").gameObject, bg = Game.Find("Scene/Bg");
		Assert.Equal(480f / 450, bg.transform.localScale.x, 1e-3);   // a 720x1280 design on 480x800
		Assert.Equal(768, Game.Find("TouchArea").GetComponent<UIWidget>().width);
		Assert.Equal(106, top.GetComponent<UIWidget>().width);
		RateUI rate = uis.OfType<RateUI>().Single();
		var made = new List<GameObject>();
		// Copies are recorded so they can be destroyed before the screen is restored. Each copy is
		// made right after a screen change, so it fits that size while the originals keep the
		// 480x800 fit.
		Transform Copy (GameObject go) { GameObject c = (GameObject)Object.Instantiate(go); made.Add(c); return c.transform; }

		Transform plainTop = Copy(top);
		Host.SetScreen(1080, 2160);
		Transform tallTop = Copy(top), window = Copy(rate.rateBg), tallBg = Copy(bg);
		Game.Run(Game.Dt);
		Host.SetScreen(600, 800);
		int wide = Copy(rate.bgMask).GetComponent<UIWidget>().width;
		int wide2 = Copy(uis.OfType<SuccessUI>().Single().bgMask).GetComponent<UIWidget>().width;
		// The screen goes back to 480x800 so later tests see the normal layout.
		Host.SetScreen(480, 800);
		foreach (GameObject go in made) Object.Destroy(go);
		Game.Run(Game.Dt);

		// On 1080x2160 the 1280 design height times 1080/2160 gives 640, so the tall copies scale
		// by 640/720.
		Assert.Equal(640f / 720, tallTop.localScale.x, 1e-3);
		// The shift equals 50 minus 50 times the scale, so an edge 50 units from the centre stays
		// in place.
		Assert.Equal(50 - 50 * 640f / 720, tallTop.localPosition.y - plainTop.localPosition.y, 1e-3);   // its top edge kept
		Assert.Equal(640f / 720, window.localScale.x, 1e-3);
		Assert.Equal(480f / 450 * 1080 / 1215, tallBg.localScale.x, 1e-3);
		// On 600x800 the rate mask spans the full 600 width.
		Assert.Equal(600, wide);
		Assert.InRange(wide2, 124, 125);   // a quarter wider, cut to whole pixels
	}

	[Fact]
	public void TuningPanels_SetGravityDragsAndSwipe ()
	{
		Transform panel = Game.Find("UI Root").transform.Find("TuningPanel");
		ShouGanFuck tune = panel.GetComponent<ShouGanFuck>();
		InputInput inputs = panel.GetComponent<InputInput>();
		PlatformControl pc = tune.pc;
		// Round-trip "R" formatting lets the confirm step parse back exactly the floats that were
		// written.
		void Tune (float g, float start, float end, float speed) {
			tune.para01.text = g.ToString("R"); tune.para02.text = start.ToString("R");
			tune.para03.text = end.ToString("R"); tune.para04.text = speed.ToString("R");
			tune.ClickComfirm();
		}
		// Each of the three inputs is filled and then submitted through its own handler.
		void Enter (float speed, float max, float min) {
			inputs.uiInput.label.text = speed.ToString("R"); inputs.uiInput1.label.text = max.ToString("R");
			inputs.uiInput2.label.text = min.ToString("R");
			inputs.OnSublimit(); inputs.OnSublimit11(); inputs.OnSublimit22();
		}
		// The original values are saved and restored before any assert runs, so a failing assert
		// cannot leave tuned gravity or drags behind for later tests.
		var was = (-Physics.gravity.y, Ball.Instance.startDrag, Ball.Instance.endDrag, pc.rotateSpeed, pc.maxRotateSpeed, pc.minSwipeDistX);
		Tune(100, 2, 0.25f, 300);
		var tuned = (Physics.gravity.y, Ball.Instance.startDrag, Ball.Instance.endDrag, pc.rotateSpeed, pc.maxRotateSpeed);
		Enter(200, 90, 0.05f);
		var entered = (pc.rotateSpeed, pc.maxRotateSpeed, pc.minSwipeDistX);
		Tune(was.Item1, was.Item2, was.Item3, was.Item4);
		Enter(was.Item4, was.Item5, was.Item6);
		// The entered gravity becomes a downward -100. Confirming a rotate speed of 300 also sets
		// the maximum to 320.
		Assert.Equal((-100f, 2f, 0.25f, 300f, 320f), tuned);
		Assert.Equal((200f, 90f, 0.05f), entered);
		Assert.Equal(was, (-Physics.gravity.y, Ball.Instance.startDrag, Ball.Instance.endDrag, pc.rotateSpeed, pc.maxRotateSpeed, pc.minSwipeDistX));
	}

	[Fact]
	public void EffectScripts ()
	{
		StartLevel(1);
		// the shock's light flickers (a pooled copy made anew flickers from its Start)
		ParticleSystemController.Instance.ShowShockEffect(5);
		ParticleSystemController.Instance.ShowShockEffect(5);
		Light[] flashes = Object.FindObjectsOfType<WFX_LightFlicker>().Select(f => f.light).ToArray();
		int flips = 0;
		bool[] was = flashes.Select(l => l.enabled).ToArray();
		Game.Run(0.25f, () => { flips += flashes.Where((l, i) => l.enabled != was[i]).Count(); was = flashes.Select(l => l.enabled).ToArray(); return false; });
		Assert.True(flips >= 4);

		// the floating notes turn and rise
		Transform note = Game.Find("FloatingNote").transform, note2 = Game.Find("FloatingNote2").transform;
		float y = note.position.y, y2 = note2.position.y, turn = note.localEulerAngles.y;
		// Ten 0.05-second steps make half a second, over which the notes are expected to rise
		// 0.625 and 0.375.
		for (int i = 0; i < 10; i++) Host.Step(0.05f);
		Assert.Equal(y + 50 * 0.5f * 0.025f, note.position.y, 1e-3);
		Assert.Equal(y2 + 30 * 0.5f * 0.025f, note2.position.y, 1e-3);
		Assert.Equal(-25, Player.Delta(turn, note.localEulerAngles.y), 0.01);

		// the swipe hint glows, pauses and glows again
		TweenAlpha glow = Game.Find("SwipeHint").GetComponent<TweenAlpha>();
		// The glow stops within 1.5 seconds, then starts again within 0.4.
		Assert.True(Game.Run(1.5f, () => !glow.enabled, false, 0.05f));
		Assert.True(Game.Run(0.4f, () => glow.enabled, false, 0.05f));

		// each new drop splash turns its own way; a ripple goes back to its pool
		var splashes = new[] { 0, 1 }.Select(i => (GameObject)Object.Instantiate(Resources.Load(ConstantVar.ResourcePath_Particle_DropEffectArr[0]))).ToArray();
		Assert.NotEqual(splashes[0].transform.Find("splash").localRotation, splashes[1].transform.Find("splash").localRotation);
		foreach (GameObject go in splashes) Object.Destroy(go);
		// A ripple is taken from the particle pool and started. Within 0.3 seconds it is expected
		// to be deactivated, meaning it has gone back to the pool.
		Transform ripple = PoolController.Instance.SpawnItem(ConstantVar.ResourcePath_Particle_PlatformEffect, "Pool_Particle");
		ripple.GetComponent<WaterRippleEffect>().Born();
		Assert.True(Game.Run(0.3f, () => !ripple.gameObject.activeSelf, false, 0.05f));

		// the NPC slides away and back
		FollowBallNpc npc = FollowBallNpc.Instance;
		// Each move is given a full second to settle at its position.
		npc.MoveToTop();
		Game.Run(1, null, false, 0.05f);
		Game.Near(new Vector3(0, 21.92f, 41.65f), npc.transform.localPosition);
		npc.MoveToOriginal();
		Game.Run(1, null, false, 0.05f);
		Game.Near(new Vector3(0, 14.27f, 45.88f), npc.transform.localPosition);

		// the mouse look turns with the mouse; its pitch stops at the limit
		Transform look = new GameObject("Look").AddComponent<MouseLook>().transform;
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse Y", 10);
		Host.Step(0.05f);
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Y", 0);
		Assert.Equal(15, look.localEulerAngles.y, 0.01);
		Assert.Equal(300, look.localEulerAngles.x, 0.01);
		Object.Destroy(look.gameObject);

		// a sprite drawn over everything
		Assert.Equal(9999999, Object.FindObjectOfType<QueueBg>().GetComponent<SpriteRenderer>().material.renderQueue);
	}

	[Fact]
	public void BallsManager_CountsOnlyUp_LoginDaysAdd_CompletesAtValue ()
	{
		var got = new List<int>();
		// Every announced new ball id is collected here.
		Callback<int> newBall = id => got.Add(id);
		Messenger.AddListener("Messenger_GetNewBall", newBall);
		// Each check broadcasts a condition type with a value for the balls manager.
		void Check (BallSkin.Enum_Condition c, int n) { Messenger.Broadcast("Messenger_CheckBallSkin", c, n); }
		PlayerPrefsManger.SetBallData(17, new BallData(0, false));
		PlayerPrefsManger.SetBallData(22, new BallData(3, false));
		PlayerPrefsManger.SetBallData(20, new BallData(0, false));
		Check(BallSkin.Enum_Condition.PassLevel, 3);
		// A lower value after 3 is ignored.
		Check(BallSkin.Enum_Condition.PassLevel, 2);
		var passLevel = PlayerPrefsManger.GetBallData(17);
		// A value of 9 is capped at ball 17's target of 5 and completes it. The later value of 12
		// does not announce it again.
		Check(BallSkin.Enum_Condition.PassLevel, 9);
		var passed = PlayerPrefsManger.GetBallData(17);
		Check(BallSkin.Enum_Condition.PassLevel, 12);
		// A login day adds 1 to the stored 3.
		Check(BallSkin.Enum_Condition.LoginDay, 1);
		Check(BallSkin.Enum_Condition.BestScore_Endless, 60);
		// The listener is removed before the asserts so later broadcasts do not reach this list.
		Messenger.RemoveListener("Messenger_GetNewBall", newBall);

		Assert.Equal((3, false), (passLevel.process, passLevel.isCompleted));   // 2 after 3 changes nothing
		Assert.Equal((5, true), (passed.process, passed.isCompleted));          // capped at its value
		Assert.Equal(4, PlayerPrefsManger.GetBallData(22).process);             // login days add up
		Assert.True(PlayerPrefsManger.GetBallData(20).isCompleted);
		Assert.Equal(1, got.Count(id => id == 17));                             // announced once
		Assert.Contains(20, got);
		Assert.DoesNotContain(22, got);
	}
}
