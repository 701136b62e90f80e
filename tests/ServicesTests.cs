// What runs around the play: login days, ads, billing, the device bridge, sound, coins, analytics,
// saves and the utilities.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Doodle;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// Splitting on the part yields one more piece than there are non-overlapping matches, so one
	/// is subtracted; for example "a,b,c" split on "," gives 3 pieces, which counts as 2.
	/// </summary>
	static int Count (string text, string part) { return text.Split(part).Length - 1; }

	/// <summary>
	/// The test stores yesterday as the last login date and a zero count for ball 22. It then waits
	/// past the login poll and expects exactly one counted day, with the stored date moved to
	/// today. A second wait finds today already stored and must leave the count at 1.
	/// </summary>
	[Fact]
	public void LoginDays_ANewDayCountsOnce ()
	{
		// The count starts at 0 so a single counted day reads as 1.
		PlayerPrefsManger.SetBallData(22, new BallData(0, false));   // 7 login days
		DateTime yesterday = DateTime.Now.AddDays(-1);
		PlayerPrefsManger.SetLastDateTime(new DateTimeData(yesterday.Year, yesterday.Month, yesterday.Day));
		// 5.2 seconds is just over the five-second poll, so at least one check runs.
		Game.Wait(5.2f);
		Assert.Equal(1, PlayerPrefsManger.GetBallData(22).process);
		Assert.Equal(DateTime.Now.Day, PlayerPrefsManger.GetLastDateTime().GetDay);
		Game.Wait(5.2f);
		Assert.Equal(1, PlayerPrefsManger.GetBallData(22).process);
	}

	[Fact]
	public void LoginDays_CalendarDaysOnly_ClockSetBackNeverCounts ()
	{
		GameObject days = Game.Find("LoginDays");
		DateTime now = DateTime.Now, month = now.AddMonths(-1);
		// Each case resets the count, stores the given date and runs one check directly instead of
		// waiting for the poll. It returns the resulting count, so 1 means the stored date was
		// taken as an earlier day.
		int Counted (int year, int mon, int day) {
			PlayerPrefsManger.SetBallData(22, new BallData(0, false));
			PlayerPrefsManger.SetLastDateTime(new DateTimeData(year, mon, day));
			days.SendMessage("CheckIsNextDay");   // its five-second poll
			return PlayerPrefsManger.GetBallData(22).process;
		}
		// The same calendar day as now is not a new day.
		Assert.Equal(0, Counted(now.Year, now.Month, now.Day));
		// January 1 of next year is ahead of now despite its small month and day, as when the
		// clock has been set back, so it counts nothing.
		Assert.Equal(0, Counted(now.Year + 1, 1, 1));
		Assert.Equal(1, Counted(now.Year - 1, 12, 31));       // a later year, whatever the month and day
		// Day 31 is stored even when last month may not have that many days, so the stored date
		// need not be a real one; it still counts as an earlier day.
		Assert.Equal(1, Counted(month.Year, month.Month, 31));
	}

	[Fact]
	public void Ads_BannerReadinessAnalytics_TestPanels ()
	{
		AdsController ads = AdsController.Instance;
		ads.ShowBanner();
		// Just over half a second lets the banner report that it is ready.
		Game.Run(0.6f);
		Assert.Contains("Android: internalShowAdsBanner()", Log);
		Assert.Contains("\"Ads_Banner\", \"Event_Ads\", \"All\"", Log);
		Assert.Equal(1, Count(Log, "\"Ads_Banner\", \"Event_Ads\", \"Ready\""));   // reported once
		ads.HideBanner();
		Assert.Contains("Android: internalHideAdsBanner()", Log);

		// Each test-panel button is clicked in turn, with three frames between clicks so its
		// platform callback arrives before the next one.
		foreach (string button in new[] { "Show BannerAds", "Hide BannerAds", "Show FulllScreenAds", "Show VideoAds" }) {
			Host.ClickGUI(button);
			Game.Run(3 * Game.Dt);
		}
		// One show comes from ShowBanner above and one from the "Show BannerAds" button; the same
		// holds for the two hides.
		Assert.Equal(2, Count(Log, "Android: internalShowAdsBanner()"));
		Assert.Equal(2, Count(Log, "Android: internalHideAdsBanner()"));
		Assert.Contains("OnInterstitialAdClosed callback", Log);
		Assert.Contains("\"finish\", \"Event_VideoAds\", \"rewarded\"", Log);
		Assert.DoesNotContain("Ads_Reward", Log);         // a video not asked by the revive gives nothing
		Game.Find("TestPanel").SendMessage("VideoADS");   // TestUI's buttons
		Assert.Contains("show video ads", Log);
		// One video comes from the "Show VideoAds" button and one from the VideoADS message.
		Assert.Equal(2, Count(Log, "Android: internalShowVideoAds()"));
		Game.Run(3 * Game.Dt);
	}

	/// <summary>
	/// Four requests follow 31 seconds of play. The first is shown because the interval has passed.
	/// The next two come too soon and are skipped. The fourth is shown because two skipped requests
	/// precede it, so "Ready" is reported twice.
	/// </summary>
	[Fact]
	public void Interstitial_Every30Seconds_OrAfterTwoSkippedRequests ()
	{
		AdsController ads = AdsController.Instance;
		Game.Run(31, null, false, 0.5f);
		var shown = new List<bool>();
		for (int i = 0; i < 4; i++) {
			ads.ShowFullScreenAd();
			shown.Add(ads.IsShowInterstitial);
		}
		Game.Run(3 * Game.Dt);
		Assert.Equal(new[] { true, false, false, true }, shown);
		Assert.Equal(2, Count(Log, "\"Ads_Interstitial\", \"Event_Ads\", \"Ready\""));
	}

	[Fact]
	public void Purchase_BillingUnpaid_SuccessMakesAdsFree ()
	{
		// Game.Since(0) reads the log from launch, where the ad-free product is created before any
		// test step.
		Assert.Contains("Android: internalCreateBilling(\"adfree_249\")", Game.Since(0));
		// The first coin sku is the ad-free product, as the billing line below shows.
		Platform.Billing(Platform.coinSkus[0]);
		Game.Run(0.2f);
		Assert.Contains("Android: internalBilling(\"adfree_249\")", Log);
		Assert.False(Platform.IsAdsFree());                 // unpaid: no purchase comes back
		// A coin purchase leaves ads on.
		Platform.Instance.OnPurchaseSuccess("coins_5000");
		Assert.False(Platform.IsAdsFree());                 // only the ad-free sku removes ads
		Platform.Instance.OnPurchaseSuccess("adfree_249");
		Assert.True(Platform.IsAdsFree());
	}

	[Fact]
	public void ScreenshotPng_DeviceBridges_NotificationsOnFocusAndQuit ()
	{
		Platform bridge = Platform.Instance;
		string path = null;
		bool begun = false;
		// StartCoroutine runs the coroutine up to its first yield at once, so the begin callback
		// has already fired when the call returns.
		bridge.StartCoroutine(bridge.TakeScreenshot(() => begun = true, p => path = p));
		Assert.True(begun);
		Assert.Null(path);                                  // waits for the frame to end
		Game.Run(Game.Dt);
		// The file lands under the persistent data path.
		Assert.StartsWith(Application.persistentDataPath, path);
		byte[] png = File.ReadAllBytes(path);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(new byte[] { 0, 0, 1, 224, 0, 0, 3, 32 }, png.Skip(16).Take(8));   // 480 x 800
		Assert.Contains("Android: showToastLong(\"Wait a moment", Log);

		Platform.Vibrate(30);
		Platform.ToastShort("hi");
		Assert.Contains("Android: Vibrate(30)", Log);
		Assert.Contains("Android: showToastShort(\"hi\")", Log);
		Assert.NotEqual(string.Empty, Platform.GetPhoneModel());   // the device answers, not the fallbacks
		Assert.NotEqual(400, Platform.GetPhoneMemory());
		Assert.NotEqual(20, Platform.GetAPILevel());

		GameObject go = bridge.gameObject;
		// Losing focus sets the notification alarm and regaining it cancels every notification.
		// Quitting sets the alarm again, which makes two. After one frame the bridge's object is
		// destroyed.
		go.SendMessage("OnApplicationFocus", false);
		Assert.Equal(1, Count(Log, "Android: setNotificationAlarm()"));
		go.SendMessage("OnApplicationFocus", true);
		Assert.Contains("Android: CancelAllNotification()", Log);
		go.SendMessage("OnApplicationQuit");
		Assert.Equal(2, Count(Log, "Android: setNotificationAlarm()"));
		Game.Run(Game.Dt);
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// detect on the C# reference.
		Assert.True(go == null);
		Assert.NotSame(bridge, Platform.Instance);          // a later call makes a new bridge
		Assert.NotNull(Game.Find("Platform"));
	}

	[Fact]
	public void SoundMusicSwitches_Coins_SaleTimer_Analytics ()
	{
		DoodlePref pref = DoodlePref.Instance;
		// Three sounds are played while both switches are on, and two more after both are turned
		// off. Only the first three may reach the log, so the wind loop appears once and Win not
		// at all.
		SoundManager.PlaySound(SoundManager.SOUND_BUTTON, true, false);
		SoundManager.PlaySound(SoundsType.Bg_Wind, false, true);
		SoundController.Instance.PlayPianoKey(PianoType.piano_03);
		pref.IsSoundOn = false;
		pref.IsMusicOn = false;
		SoundManager.PlaySound(SoundsType.Win, true, false);
		SoundManager.PlaySound(SoundsType.Bg_Wind, false, true);
		// Both switches are turned back on so later tests start with sound.
		pref.IsSoundOn = true;
		pref.IsMusicOn = true;
		Assert.Contains("Sound: one shot Button", Log);
		Assert.Contains("Sound: one shot piano_03", Log);
		Assert.Equal(1, Count(Log, "Sound: play Bg_Wind (loop)"));
		Assert.DoesNotContain("Sound: one shot Win", Log);

		int coins = pref.GetUserCoins();
		// Adding then removing 25 leaves the balance as it was.
		pref.AddCoins(25);
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("UserCoins"));
		pref.AddCoins(-25);
		Assert.InRange(pref.GetTimeOnSaleLeft(), 2 * 86400 - 3600, 2 * 86400);   // two days from the first launch

		FlurryManager.RecordFlurry(FlurryManager.Event_UI.Button_Clicks, "Test");
		Assert.Contains("Android: flurryLogEventMap(\"Button_Clicks\", \"Event_UI\", \"Test\")", Log);
		string start = Game.Since(0);
		// A first launch logs User_New. Checking the first-enter key afterwards logs User_Old.
		Assert.Contains("Android: flurryLogEvent(\"User_New\")", start);
		Assert.Contains("\"login_successful_A\", \"Event_Num\", \"times\"", start);
		FlurryManager.CheckOldOrNew("GameController_FirstEnterGame");
		Assert.Contains("Android: flurryLogEvent(\"User_Old\")", Log);
	}

	[Fact]
	public void DoodlePref_LaterLaunchKeepsSaleEnd_BadValueRestartsIt_CoinsHaveNoFloor ()
	{
		// The stored sale value is kept so it can be written back at the end of the test.
		string saved = PlayerPrefs.GetString("timeOnSale");
		// A new DoodlePref with init stands for a later app launch reading the same prefs.
		DoodlePref Launch () { DoodlePref p = new DoodlePref(); p.init(); return p; }
		long left = DoodlePref.Instance.GetTimeOnSaleLeft();
		DoodlePref later = Launch();
		Assert.False(later.isFirstOpen);
		// A later launch keeps the saved sale end, allowing one second of drift.
		Assert.InRange(later.GetTimeOnSaleLeft(), left - 1, left + 1);
		// An unparsable value makes init start a fresh two-day sale, within five seconds, and
		// write a number back in its place.
		PlayerPrefs.SetString("timeOnSale", "broken");
		Assert.InRange(Launch().GetTimeOnSaleLeft(), 2 * 86400 - 5, 2 * 86400);
		Assert.True(long.TryParse(PlayerPrefs.GetString("timeOnSale"), out _));
		PlayerPrefs.SetString("timeOnSale", (DateTime.Now.Ticks - DoodlePref.DAY).ToString());
		Assert.True(Launch().GetTimeOnSaleLeft() < 0);     // the sale is over
		PlayerPrefs.SetString("timeOnSale", saved);

		int coins = later.GetUserCoins();
		// Taking 5 more than the balance leaves -5, so coins are not clamped at zero. The next
		// call restores the balance.
		later.AddCoins(-coins - 5);
		Assert.Equal(-5, PlayerPrefs.GetInt("UserCoins"));
		later.AddCoins(coins + 5);
	}

	[Fact]
	public void Saves_CarryAcrossARestart ()
	{
		PlayerPrefs.SetInt("PlayerPrefs_CurrLevel", 4);
		PlayerPrefsManger.SetBallData(17, new BallData(3, false));
		PlayerPrefsManger.SetBallData(18, new BallData(10, true));
		// A leap day checks that the exact day survives the reload.
		PlayerPrefsManger.SetLastDateTime(new DateTimeData(2020, 2, 29));
		int best = PlayerPrefsManger.BESTSCORE_STORY, coins = DoodlePref.Instance.GetUserCoins();
		Host.PersistentDataPath = Host.PersistentDataPath;   // the next launch reads the saved file
		Assert.Equal(4, PlayerPrefsManger.CURRLEVEL);
		Assert.Equal((3, false), (PlayerPrefsManger.GetBallData(17).process, PlayerPrefsManger.GetBallData(17).isCompleted));
		Assert.True(PlayerPrefsManger.GetBallData(18).isCompleted);
		DateTimeData day = PlayerPrefsManger.GetLastDateTime();
		Assert.Equal((2020, 2, 29), (day.GetYear, day.GetMonth, day.GetDay));
		Assert.Equal(best, PlayerPrefsManger.BESTSCORE_STORY);
		// A DoodlePref made without init still reads the saved coins and knows it is not the first
		// open.
		DoodlePref next = new DoodlePref();
		Assert.Equal(coins, next.GetUserCoins());
		Assert.False(next.isFirstOpen);
	}

	[Fact]
	public void Utilities_ShuffleAndAngles ()
	{
		// A fixed seed makes the shuffle repeatable, so the order check below cannot pass by
		// chance.
		UnityEngine.Random.InitState(3);
		List<int> list = Enumerable.Range(1, 10).ToList();
		// The list is shuffled in place and returned, keeping the same ten numbers.
		Assert.Same(list, GameUtility.ShuffleListOrder(list));
		Assert.NotEqual(Enumerable.Range(1, 10), list);
		Assert.Equal(Enumerable.Range(1, 10), list.OrderBy(x => x));
		// The angle is signed about the axis: right measured against forward around up gives -90.
		Assert.Equal(-90, MathUtilt.AngleRelativeAxis(Vector3.right, Vector3.forward, Vector3.up), 1e-3);
		Assert.Equal(90, MathUtilt.AngleRelativeAxis(Vector3.forward + Vector3.up, Vector3.right, Vector3.up), 1e-3);
		// The angle is in radians; a quarter turn takes right to forward.
		Game.Near(Vector3.forward, MathUtilt.RotateAroundYAxis(Vector3.right, Mathf.PI / 2));
		UISprite sprite = new GameObject("sprite").AddComponent<UISprite>();
		sprite.width = 200;
		sprite.height = 100;
		// 200 x 100 becomes 50 x 25, keeping the 2:1 ratio.
		MathUtilt.MakeSpritePerfect(sprite, 50);
		Assert.Equal((50, 25), (sprite.width, sprite.height));
		UnityEngine.Object.Destroy(sprite.gameObject);
	}
}
