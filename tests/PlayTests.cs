// The play itself: levels, swipes, bounces, passes, deaths, revives, wins and the next level.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the running game through the shared Game helpers and checks its play. Each test starts a
/// level, then steps frames, plays swipes or broadcasts the Messenger messages the game listens
/// for, and checks transforms, materials, PlayerPrefs values and the printed log. All tests share
/// one game, so each one starts a level first, and that start lets what the last test left settle.
/// Several tests also reset saved values such as the best score before acting on them. Press and
/// Lift imitate a finger: they move the host's mouse and send the OnPress and OnDrag messages to
/// the touch area.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Reads the yaw through Player.Delta from 0, so the tests compare turns as a difference from
	/// zero; the asserts expect values such as -45, not 315.
	/// </summary>
	static float Angle (Transform t) { return Player.Delta(0, t.localEulerAngles.y); }

	/// <summary>
	/// Puts the finger down at x and drags it drags times by dx pixels, stepping one frame per drag
	/// so the touch script sees motion. The mouse stays down on return, so a caller follows with
	/// Lift or OnPress false; with zero drags it is a bare press.
	/// </summary>
	static void Press (GameObject touch, float x, int drags, float dx)
	{
		Host.SetMouse(new Vector3(x, 300, 0), true);
		touch.SendMessage("OnPress", true);
		for (int i = 1; i <= drags; i++) {
			Host.SetMouse(new Vector3(x + dx * i, 300, 0), true);
			touch.SendMessage("OnDrag", new Vector2(dx, 0));
			Host.Step(Game.Dt);
		}
	}

	// an effect shown on a key or platform (others may wait there in their pool)
	static Transform Shown (Transform parent, string name)
	{
		// Only direct children named as clones of the effect count, so the parent itself and
		// copies parked deeper do not pass for a shown effect.
		return parent.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.parent == parent && t.name == name + "(Clone)");
	}

	static void Lift (GameObject touch)
	{
		// Releases four pixels right of the last point, so the finger is still moving at release;
		// the swipe test contrasts this with a release in place, which gives no fling.
		Host.SetMouse(Input.mousePosition + Vector3.right * 4, false);
		touch.SendMessage("OnPress", false);
	}

	[Fact]
	public void LevelStart_BuildsTowerPlacesBallSetsLookCameraFollows ()
	{
		StartLevel(3);
		var p = Game.Platforms();
		// Level 3 has 16 platforms: the start, 8 + 2 × 3 = 14 to pass, and the success platform at
		// the bottom.
		Assert.Equal(16, p.Count);
		Assert.StartsWith("start", p[0].name);
		Assert.StartsWith("success", p[15].name);
		Assert.Equal(-150, p[15].position.y, 1e-3);
		Game.Near(new Vector3(0, 20, -9.4f), Game.Ball.position);
		ColorController look = Object.FindObjectOfType<ColorController>();
		Assert.Equal("Bg2", look.simpleBgRenderer.sharedMaterial.name);   // level 3: the third of five looks
		// The third look is index 2 in each look array, and the live materials take its colours.
		Assert.Equal(look.triggerMatss[2].GetColor("_TopColor"), look.triggerMat.GetColor("_TopColor"));
		Assert.Equal(look.ballMatArr[2].GetColor("_BottomColor"), look.ballMat.GetColor("_BottomColor"));
		Assert.Same(look.speedup01Arr[2], look.bp.speedUp01Effects[0]);
		float low = 99;
		// Tracks the lowest ball height and stops once the ball has gone below y 5 and moves up
		// again, just after its first bounce.
		Assert.True(Game.Run(1, () => (low = Mathf.Min(low, Game.Ball.position.y)) < 5 && Game.Body.velocity.y > 0));
		Assert.NotNull(Shown(p[0].Find("key0"), "DropEffect03"));
		// The camera follows about 21.97 above that low point.
		Assert.Equal(low + 21.97198f, Camera.main.transform.position.y, 0.05);
	}

	[Fact]
	public void Swipe_TurnsTowerWithInertia_HeldGameButtonBlocksIt ()
	{
		StartLevel(1);
		Transform tower = Game.Find("Tower").transform;
		GameObject touch = Game.Find("TouchArea"), hint = Game.Find("SwipeHint");
		// Lifts first so that no press left over from an earlier test holds the tower.
		Lift(touch);
		Assert.NotNull(hint);
		// Three 20 px drags to the right turn the tower by 3 × 15 = 45 degrees, read as -45.
		Press(touch, 200, 3, 20);
		Assert.Equal(-45, Angle(tower), 0.05);      // 20 px of a 480 px screen turn 15 degrees
		Assert.False(hint.activeSelf);
		float lifted = Angle(tower);
		Lift(touch);
		Game.Run(0.5f);
		Assert.True(Angle(tower) < lifted - 30);   // it goes on turning after the finger lifts
		Game.Run(1.5f);
		// After two more seconds the inertia has died out, and the angle holds within 0.05 over
		// the next 0.2 seconds.
		float settled = Angle(tower);
		Game.Run(0.2f);
		Assert.Equal(settled, Angle(tower), 0.05);
		// One drag adds 15 degrees; the following press, which has no drag, must keep the tower
		// there while it is held.
		Press(touch, 200, 1, 20);
		touch.SendMessage("OnPress", false);       // lifted where the finger stopped: no fling
		Press(touch, 300, 0, 0);
		Game.Run(0.2f);
		Assert.Equal(settled - 15, Angle(tower), 0.05);   // the next press holds the tower still
		Lift(touch);

		GameObject pause = Game.Find("PauseBtn");
		// While the pause button is held, GameUI.IsPressGameUIBtn is set, and a full swipe leaves
		// the tower within 0.001 of where it was.
		pause.SendMessage("OnPress", true);
		Assert.True(GameUI.IsPressGameUIBtn);
		settled = Angle(tower);
		Press(touch, 200, 3, 20);
		Assert.Equal(settled, Angle(tower), 1e-3);
		// Releasing both the button and the finger clears the flag, so later tests can swipe.
		pause.SendMessage("OnPress", false);
		Lift(touch);
		Assert.False(GameUI.IsPressGameUIBtn);
	}

	[Fact]
	public void Bounce_VelocityNoteKeyTweenDropEffectRippleSquash ()
	{
		StartLevel(2);
		Transform key = Game.Platforms()[0].Find("key0");
		Assert.True(Game.Land());
		// A landing sets the vertical speed to exactly 60.
		Assert.Equal(60, Game.Body.velocity.y, 1e-3);
		// Sounds are checked through the printed log: a landing plays a piano note and a leaf
		// drop.
		Assert.Contains("Sound: one shot piano_01", Log);
		Assert.Contains("Sound: one shot Drop_Leaf", Log);
		Assert.True(key.GetComponent<TweenRotation>().enabled);
		Assert.True(key.Find("LightLine").GetComponent<MeshRenderer>().enabled);
		// The struck key takes the hit material and is back on its original material half a second
		// later.
		Assert.Same(PlatformManager.Instance.pianoKeyBeHitMat, key.GetComponent<Renderer>().sharedMaterial);
		Transform drop = Shown(key, "DropEffect02");   // level 2's look
		Assert.NotNull(drop);
		GameObject ripple = Game.Find("PlatformEffect(Clone)");
		Game.Near(key.position, ripple.transform.position);
		Assert.True(Ball.Instance.ballEntity.GetComponent<Animation>().isPlaying);
		Game.Run(0.5f);
		Assert.False(ripple.activeSelf);
		Assert.Same(PlatformManager.Instance.pianoKeyOriMat, key.GetComponent<Renderer>().sharedMaterial);
		StartLevel(2);
		Assert.False(drop.gameObject.activeSelf);   // back to its pool with the level
	}

	[Fact]
	public void FallThroughGaps_PassComboLooksDragScore ()
	{
		StartLevel(1);
		Game.Select(8);    // its trail (and its colour changer) wakes up
		Game.Select(10);   // a rabbit light point, all four fire tiers, the sparks trail
		var p = Game.Platforms();
		Assert.True(Game.Land());
		// The example player aims for gaps until the level progress leaves zero, that is until one
		// platform is passed.
		Assert.True(Game.Play('P', () => PlatformManager.Instance.GetProcess > 0, 10));
		Assert.False(p[0].gameObject.activeSelf);
		Assert.Equal(p[1].position, PlatformManager.GetCurrPlatformPos());
		// The first pass of a run scores 10.
		Assert.Equal(10, Game.Score);
		Assert.Contains("Sound: one shot Break_Break", Log);
		Game.Run(Game.Dt);
		// Ball drag eases from 1.5 toward 0.5; one frame after the pass it is Lerp(1.5, 0.5, 1/11)
		// ≈ 1.409.
		Assert.Equal(Mathf.Lerp(1.5f, 0.5f, 1 / 11f), Game.Body.drag, 1e-3);

		// nine more in a row, as the game counts platforms the ball got past unseen
		for (int i = 0; i < 9; i++) Ball.Instance.PassPlatform();
		// Each pass scores ten times the run length, so ten in a row give 10 × (1 + … + 10) = 550.
		Assert.Equal(550, Game.Score);
		BallChangeColor ball = Game.Skin().GetComponent<BallChangeColor>();
		Renderer skin = ball.GetComponent<Renderer>();
		TrailChangeColor trail = Object.FindObjectOfType<TrailChangeColor>();
		BallParticle fire = BallParticle.Instance;
		// At ten in a row all the red looks are on: the skin material, the trail tint, the second
		// trail's red renderer, the sparks' faster red emission and the red light point.
		Assert.Same(ball.redMat, skin.sharedMaterial);
		Assert.Equal(trail.redColor, trail.mMat.GetColor("_TintColor"));
		Transform trails = Game.Find("Trails").transform;   // the skin shows one of them
		TrailChangeColor1 two = trails.GetComponentsInChildren<TrailChangeColor1>(true)[0];
		TrialChangeColor2 sparks = trails.GetComponentsInChildren<TrialChangeColor2>(true)[0];
		Assert.True(two.redTR.enabled && !two.mTR.enabled);
		Assert.Equal(300, sparks.ps.emissionRate);
		Assert.Same(sparks.redMat, sparks.ps.GetComponent<Renderer>().sharedMaterial);
		Assert.True(BallLightPoint.Instance.blpcc.redLightPoint.activeSelf);
		// each fire tier from 3, 5, 7 and 9 in a row; the next one replaces the last but the fourth
		Assert.Equal(new[] { false, false, true, true }, new[] { fire.speedUp01Effects, fire.speedUp02Effects,
			fire.speedUp03Effects, fire.speedUp04Effects }.Select(e => e[0].activeSelf));
		Assert.Equal("x10", Object.FindObjectOfType<GameUI>().continueTip.text);

		// landing ends the run and its looks
		Assert.True(Game.Land(3));
		// Landing puts back the original materials and puts out the top fire tier.
		Assert.Same(ball.mMat, skin.sharedMaterial);
		Assert.Equal(trail.oriColor, trail.mMat.GetColor("_TintColor"));
		Assert.False(fire.speedUp04Effects[0].activeSelf);
		GameUI gameUI = Object.FindObjectOfType<GameUI>();
		Assert.Equal("Amazing!", gameUI.motivateTip.text);   // ten in a row
		Assert.Equal(Game.Score.ToString(), gameUI.score.text);
	}

	[Fact]
	public void SuperBreak_After15InARow_ShockSmashesPlatform ()
	{
		StartLevel(10);
		// Fifteen passes in a row give a super break on the next strike; the test waits for its
		// crush sound.
		for (int i = 0; i < 15; i++) Ball.Instance.PassPlatform();
		Assert.True(Game.Run(3, () => Log.Contains("Break_Crush")));
		ParticleSystemController fx = ParticleSystemController.Instance;
		Assert.Same(fx.motivateTipTexture[10], fx.boingMat.GetTexture("_MainTex"));
		Assert.NotNull(Game.Find("ShockEffect(Clone)"));
		Assert.Contains("Android: Vibrate(50)", Log);
		// The struck platform is the only one with every collider disabled, so the ball falls
		// through it and it is then passed and hidden.
		Transform struck = Game.Platforms().Single(t => t.GetComponentsInChildren<Collider>().All(c => !c.enabled));
		Assert.True(Game.Run(1, () => !struck.gameObject.activeSelf));   // the ball falls through: passed
		// The strike does not end the game.
		Assert.True(GameController.IsGameActive);
	}

	[Fact]
	public void SpeedUpProp_NotBornInLevels_PickupFallsThroughSix ()
	{
		StartLevel(1);
		Game.Select(5);
		Assert.Equal(0, Game.Find("Props").transform.childCount);   // ABTest.IsBornSpeedUpProp is off
		// Spawns the speed-up prop just under the ball; one frame lets the ball touch it, and then
		// the prop goes back to its pool.
		Transform prop = PoolController.Instance.SpawnItem("PoolManager/Prop/AccProp", "Pool_Prop");
		prop.position = Game.Ball.position + Vector3.down;
		Game.Run(Game.Dt);
		PoolManager.Pools["Pool_Prop"].Despawn(prop);
		Collider body = Game.Ball.GetComponent<Collider>();
		// While it accelerates, the ball's collider is off, so it drops through platforms without
		// striking keys.
		Assert.True(Ball.Instance.IsAcc);
		Assert.False(body.enabled);
		Assert.True(Game.Run(1, () => PlatformManager.Instance.GetProcess > 0));
		Assert.True(BallParticle.Instance.speedUp04Effects[0].activeSelf);   // all the fire at once
		TrailChangeColor trail = Object.FindObjectOfType<TrailChangeColor>();
		Assert.Equal(trail.redColor, trail.mMat.GetColor("_TintColor"));
		Assert.True(Game.Run(3, () => !Ball.Instance.IsAcc));
		// The boost ends after six platforms, which is progress 6 of 11, and the collider comes
		// back.
		Assert.Equal(6 / 11f, PlatformManager.Instance.GetProcess, 1e-3);
		Assert.True(body.enabled);
	}

	[Fact]
	public void DeathOnFailKey_GameOverEffectsAnalyticsTipMaskDeadUI ()
	{
		StartLevel(10);
		Game.Select(3);
		// With the best at 0, this run's positive score must become the new best.
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 0);
		GameObject mud = BallDead.Instance.deadEffects[3];   // ball 3 dies in mud, in its new look
		Assert.False(mud.activeSelf);
		// The example player aims at a fail key until the game stops.
		Assert.True(Game.Play('F', () => !GameController.IsGameActive, 10));
		Assert.True(Game.Body.isKinematic);
		Assert.False(Ball.Instance.ballEntity.activeSelf);
		Assert.True(mud.activeSelf);
		Assert.False(BallDead.Instance.newEffect[0].activeSelf);   // the new skull stays hidden
		Assert.Equal(Game.Ball.position.y + 0.8f, mud.transform.position.y, 1e-3);
		Assert.Contains("Sound: one shot Dead", Log);
		Assert.Contains("flurryLogEventMap(\"Level_Fail\", \"Event_Level\", \"10\")", Log);
		GameObject mask = TipMask.Instance.mask;
		Assert.True(mask.activeSelf);
		// The tip mask marks the struck fail key: some fail-tagged key shares its position.
		Assert.Contains(Object.FindObjectsOfType<PianoKey>(), k => k.CompareTag("Fail") && k.transform.position == mask.transform.position);
		Assert.True(Game.Score > 0);
		Assert.Equal(Game.Score, PlayerPrefsManger.BESTSCORE_STORY);
		// The game UI is gone and the dead UI with its revive button is shown.
		Assert.Null(Game.Find("GameUI"));
		Assert.NotNull(Game.Find("DeadUI/ReviveBtn"));
	}

	[Fact]
	public void ReviveAfterVideoOncePerLevel_ThenRestart ()
	{
		StartLevel(10, 2);
		Assert.True(Game.Play('F', () => !GameController.IsGameActive, 10));
		float y = Game.Ball.position.y;
		// Reviving plays a rewarded video and puts the ball back 30 units above where it died,
		// with physics and its look restored.
		Game.Tap("ReviveBtn");
		Assert.True(Game.Run(0.2f, () => GameController.IsGameActive));
		Assert.Contains("Android: internalShowVideoAds()", Log);
		Assert.Contains("\"Ads_Reward\", \"Event_Ads\", \"times\"", Log);
		Assert.Equal(y + 30, Game.Ball.position.y, 1e-3);
		Assert.False(Game.Body.isKinematic);
		Assert.True(Ball.Instance.ballEntity.activeSelf);
		Assert.False(TipMask.Instance.mask.activeSelf);
		Assert.NotNull(Game.Find("GameUI"));
		Assert.Null(Game.Find("DeadUI"));

		// dead again on this level: no second revive, restart
		Assert.True(Game.Play('F', () => !GameController.IsGameActive, 10));
		// After one revive on this level there is no revive button any more.
		Assert.Null(Game.Find("ReviveBtn"));
		Game.Tap("RestartBtn");
		// Restart replays level 10 from the start height of 20 and leaves no revive recorded.
		Assert.True(Game.Run(3, () => GameController.IsGameActive, false, 0.05f));
		Assert.Equal(10, PlayerPrefsManger.CURRLEVEL);
		Assert.Equal(20, Game.Ball.position.y, 1e-3);
		Assert.False(TipMask.Instance.mask.activeSelf);
		Assert.False(GameController.GetIsHasSurvive());
	}

	[Fact]
	public void Win_PassesLevelSavesBestUnlocksSkinGoalEffectSuccessUI ()
	{
		StartLevel(1);
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 0);
		// Ball 16 is set back to not completed, so the win can be seen to complete it.
		PlayerPrefsManger.SetBallData(16, new BallData(0, false));   // unlocked by passing level 1
		Assert.True(Game.Land());
		// Eleven passes after the landing leave only the goal platform standing.
		for (int i = 0; i < 11; i++) Ball.Instance.PassPlatform();
		Transform goal = Game.Platforms().Single();
		Assert.True(Game.Run(3, () => !GameController.IsGameActive));
		Assert.Contains("Sound: one shot Win", Log);
		Assert.Contains("\"Level_Win\", \"Event_Level\", \"1\"", Log);
		Assert.Equal(2, PlayerPrefsManger.CURRLEVEL);
		// Eleven in a row score 10 × (1 + … + 11) = 660, which beats the best of 0.
		Assert.Equal(660, PlayerPrefsManger.BESTSCORE_STORY);
		Assert.True(PlayerPrefsManger.GetBallData(16).isCompleted);
		Assert.NotNull(Shown(goal, "GoalEffect"));
		Assert.True(Game.Wait(1.5f, () => Game.Find("SuccessUI") != null));
		SuccessUI ui = Object.FindObjectOfType<SuccessUI>();
		Assert.Equal("Level 1", ui.level.text);
		Assert.Equal("660", ui.currScore.text);
		Assert.True(ui.newBestObj.activeSelf);
		// The next-level button appears only after a delay, and then with its collider enabled.
		Assert.False(ui.nextLevelBtn.activeSelf);
		Assert.True(Game.Wait(3, () => ui.nextLevelBtn.activeSelf && ui.nextLevelBtn.collider.enabled));
		// No rate dialog is shown after winning level 1.
		Assert.Null(Game.Find("RateUI"));
	}

	[Fact]
	public void NextLevel_TransitionSlidesInterstitialThenNextLevelStarts ()
	{
		StartLevel(2);
		Messenger.Broadcast("Messenger_GameSuccess");     // the ball's win message
		Game.Run(31, null, false, 0.5f);                  // past the interstitial's 30 seconds
		Assert.True(Game.Find("NextLevelBtn").collider.enabled);
		Game.Tap("NextLevelBtn");
		Transform trans = Game.Find("TransitionUI").transform;
		Assert.True(Game.Run(1, () => trans.Find("Loading").gameObject.activeSelf, false, 0.05f));
		Assert.Equal(0, trans.Find("bg01").localPosition.x, 0.05);   // slid shut under the ad
		Assert.Contains("Android: internalShowAdsInterstitial()", Log);
		// Level 3 starts once the interstitial has closed, and the transition UI is removed.
		Assert.True(Game.Run(2, () => GameController.IsGameActive, false, 0.05f));
		Assert.Contains("OnInterstitialAdClosed callback", Log);
		Assert.Equal(3, PlayerPrefsManger.CURRLEVEL);
		Assert.Equal("Level 3", Object.FindObjectOfType<GameUI>().level.text);
		Assert.Null(Game.Find("TransitionUI"));
	}

	[Fact]
	public void PlatformPartsMoveInLoops ()
	{
		StartLevel(12);
		Game.Run(0.5f, null, false, 0.05f);
		var scales = Object.FindObjectsOfType<PlatformScale>().Select(c => c.transform).ToArray();
		var moves = Object.FindObjectsOfType<PlatformVerticalMove>().Select(c => c.transform).ToArray();
		var turns = Object.FindObjectsOfType<PlatformRotate>().Select(c => c.transform).ToArray();
		// Samples the height scale, local height and signed yaw of each moving part. Two samples
		// 0.15 s apart must stay in the prefabs' ranges, and at least one part of each kind must
		// have moved by more than 0.01.
		float[][] Sample () { return new[] {
			scales.Select(t => t.localScale.y).ToArray(), moves.Select(t => t.localPosition.y).ToArray(),
			turns.Select(t => Player.Delta(0, t.localEulerAngles.y)).ToArray() }; }
		float[][] a = Sample();
		Game.Run(0.15f, null, false, 0.05f);
		float[][] b = Sample();
		float[][] range = { new[] { 1f, 2f }, new[] { -2f, 0f }, new[] { -30.01f, 30.01f } };   // by the example's prefabs
		for (int k = 0; k < 3; k++) {
			Assert.NotEmpty(a[k]);
			Assert.All(b[k], v => Assert.InRange(v, range[k][0], range[k][1]));
			Assert.Contains(a[k].Zip(b[k]), v => Mathf.Abs(v.First - v.Second) > 0.01f);
		}
		Assert.All(scales, t => Assert.True(t.GetComponent<TweenScale>().enabled && t.GetComponent<TweenScale>().style == UITweener.Style.Loop));

		PlatformAnimation10 hit = Object.FindObjectsOfType<PlatformAnimation10>().First();
		// The hit animation runs at 1.5 speed; after a stop, a trigger entry from the ball starts
		// it again.
		Assert.Equal(1.5f, hit.mAnima["keyHit"].speed);
		hit.mAnima.Stop();
		hit.gameObject.SendMessage("OnTriggerEnter", Game.Ball.GetComponent<Collider>());
		Assert.True(hit.mAnima.IsPlaying("keyHit"));

		PlatformChangeColor tint = Object.FindObjectOfType<PlatformChangeColor>();
		// Colour index 2 sets that reflect colour, and resetting the colour deactivates the
		// object.
		tint.ChangeColor(2);
		Assert.Equal(new Color(0, 1, 0.3921569f, 1), tint.renderer.material.GetColor("_ReflectColor"));
		tint.ResetColor();
		Assert.False(tint.gameObject.activeSelf);
	}

	[Fact]
	public void StaveNotes_OffByABTest_StaveFacesNoteNearest200 ()
	{
		StartLevel(3);
		// Passing a platform spawns no staves, because the AB switch is off.
		Ball.Instance.PassPlatform();
		Assert.Equal(0, Game.Find("Staves").transform.childCount);
		Assert.Empty(Object.FindObjectsOfType<StaveEntity>());
		Transform stave = PoolController.Instance.SpawnItem("PoolManager/Note/cylinder_stave", "Pool_Note");
		stave.rotation = Quaternion.Euler(0, 20, 0);
		StaveEntity entity = stave.GetComponent<StaveEntity>();
		Assert.Equal(7, entity.FindForward());   // 20 + 7 * 360 / 14 = 200
		// Note 2 at 199 is one degree off 200, which is nearer than note 7 at 100.
		entity.notes[2].rotation = Quaternion.Euler(0, 199, 0);
		entity.notes[7].rotation = Quaternion.Euler(0, 100, 0);
		Assert.Equal(2, entity.FindForward());   // out of order, the nearest still wins
		PoolManager.Pools["Pool_Note"].Despawn(stave);
	}

	[Fact]
	public void LevelLength_8Plus2nUpTo40_TierRule_FirstSetOnlyOnLevels1And2 ()
	{
		StartLevel(1);
		var p = Game.Platforms();
		Assert.Equal(12, p.Count);
		// On level 1, k from 1 to 7 gives tier 1 and k from 8 to 10 gives tier 2, so the names
		// begin p11 and then p12.
		for (int k = 1; k <= 10; k++) Assert.StartsWith("p1" + (1 + k / 8), p[k].name);
		StartLevel(20);
		p = Game.Platforms();
		Assert.Equal(42, p.Count);
		for (int k = 1; k <= 40; k++) {
			// The tier rises every 8 platforms, offset by the level and capped at 4, which is
			// named veryhard. For example k 5 gives (4 + 20) / 8 = 3, so the third character is
			// '4', and k 13 gives 32 / 8 = 4.
			int tier = Mathf.Min((k - 1 + 20) / 8, 4);
			Assert.StartsWith(tier == 4 ? "veryhard" : "p", p[k].name);
			if (tier < 4) Assert.Equal((char)('1' + tier), p[k].name[2]);
		}
		// Past level 2, platforms of the second set appear.
		Assert.Contains(p, t => t.name.StartsWith("p2"));
	}

	[Fact]
	public void Score_TenTimesTheRun_LandingEndsTheRun_BestKeptWhenHigher ()
	{
		StartLevel(3);
		Assert.Equal(0, Game.Score);
		Assert.True(Game.Land());
		for (int i = 0; i < 3; i++) Ball.Instance.PassPlatform();
		// Three passes in a run give 10 + 20 + 30 = 60.
		Assert.Equal(60, Game.Score);
		Assert.True(Game.Land(3));                        // a landing ends the run
		int score = Game.Score;
		Ball.Instance.PassPlatform();
		// The landing restarted the run, so the next pass scores 10.
		Assert.Equal(score + 10, Game.Score);
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 1000);
		// A fail keeps the higher of the saved best and the current score: 1000 stays, while 5 is
		// replaced by score + 10.
		Messenger.Broadcast("Messenger_GameFail");         // the best is saved on a fail
		Assert.Equal(1000, PlayerPrefsManger.BESTSCORE_STORY);
		PlayerPrefs.SetInt("PlayerPrefs_BestScore", 5);
		Messenger.Broadcast("Messenger_GameFail");
		Assert.Equal(score + 10, PlayerPrefsManger.BESTSCORE_STORY);
	}

	[Fact]
	public void StrikeBelowTheCurrentPlatform_PassesThoseAboveFirst ()
	{
		StartLevel(3);
		Assert.True(Game.Land());
		var p = Game.Platforms();
		// A strike on the current platform passes nothing.
		PlatformManager.Instance.CheckBeforeTrigger(p[0].position);   // a key of the current platform
		Assert.Equal(0, Game.Score);
		// A strike three platforms down passes p[0] to p[2] first as one run, 10 + 20 + 30 = 60,
		// and p[3] becomes current.
		PlatformManager.Instance.CheckBeforeTrigger(p[3].position);   // a key three platforms down
		Assert.Equal(60, Game.Score);
		Assert.Equal(p[3].position, PlatformManager.GetCurrPlatformPos());
		Assert.False(p[2].gameObject.activeSelf);
	}

	[Fact]
	public void Revive_CountsOnlyOnTheLevelWhereItHappened ()
	{
		StartLevel(7);
		Assert.False(GameController.GetIsHasSurvive());
		Messenger.Broadcast("Messenger_Revive");           // what the video's close callback sends
		Assert.True(GameController.GetIsHasSurvive());
		// The revive record holds only for its level: asked while on level 8 it reads false and is
		// cleared.
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", 8);
		Assert.False(GameController.GetIsHasSurvive());
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", 7);
		Assert.False(GameController.GetIsHasSurvive());   // cleared once asked on another level
	}
}
