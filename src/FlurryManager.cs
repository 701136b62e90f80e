using UnityEngine;

/// <summary>
/// Analytics events, sent to the Android side through Platform.
/// </summary>
public class FlurryManager {

	public enum Event_Level { Level_Win, Level_Fail, Level_FirstWin }
	public enum Event_Ads { Ads_Banner, Ads_Interstitial, Ads_Reward }
	public enum Event_VideoAds { finish, skip }
	public enum Event_UI { Button_Clicks }
	public enum Event_Num { login_successful_A, login_successful_B }

	// Logged as the event's name with one parameter: its group (the enum's name) = value.
	public static void RecordFlurry (System.Enum flurryEvent, string value)
	{
		Platform.FlurryLogEventMap (flurryEvent.ToString (), flurryEvent.GetType ().Name, value);
	}

	// A user who already has the key saved has played before.
	public static void CheckOldOrNew (string key)
	{
		Platform.FlurryLogEvent (PlayerPrefs.HasKey (key) ? "User_Old" : "User_New");
	}
}
