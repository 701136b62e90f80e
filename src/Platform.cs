/*
 * Singleton bridge between the game and the Android activity. On Awake it keeps one persistent
 * instance, fetches the current activity through UnityPlayer, restores the daily bonus state and
 * registers the billing SKUs. Most static methods forward to a named Java method on that activity.
 * When no activity exists, as in a debug build, they return a fixed fallback instead. Instance
 * methods that take one string, such as OnPurchaseSuccess and the ad callbacks, turn reported
 * events into ads-free status, Messenger broadcasts and Flurry records. The daily bonus state
 * lives in static fields mirrored to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Platform : MonoBehaviour {

	private const long XDAY = 86400L;
	private OnPurcasePackageSuccess onPurcasePackageSuccess;

	public void RegisterOnPurchaseListener (OnPurcasePackageSuccess listener) {
		onPurcasePackageSuccess += listener;
	}

	public void UnRegisterOnPurchaseListener (OnPurcasePackageSuccess listener) {
		onPurcasePackageSuccess -= listener;
	}

	public void OnPurchaseSuccess (string skuId) {
		Debug.Log ("on purchase success: " + skuId);
		
		if (skuId == null)
			return;
		// Only the first SKU, the ads-free purchase, has an effect here.
		if (skuId == coinSkus[0]) {
			SetAdsFree();
		}
	}

	private static Platform _instance;

	public static Platform Instance {
		get {
			if (_instance == null) {
				// An instance already in the scene is reused before a new persistent GameObject is
				// created. AddComponent runs Awake at once, and Awake claims _instance for the new
				// component.
				_instance = (Platform)FindObjectOfType(typeof(Platform));
				if (_instance == null) {
					_instance = new GameObject("Platform").AddComponent<Platform>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}

			return _instance;
		}
	}

	void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (_instance != this) {
            Debug.LogWarning("There is already an instance created (" + _instance.name + "). Destroying new one.");
			Destroy(this.gameObject);
			return ;
		}

		Debug.Log ("Platform Awake========");
		// Init must run first, because CreateBilling only reaches the activity that Init fetches.
		Init ();
		InitDailyBonus ();
		CreateBilling ();
	}

	public static int[] coinCount = {
        5000, 13000, 30000, 65000, 170000, 350000, 5000, 13000, 30000, 65000, 170000, 350000
	};

	public static bool[] adsFree = { false, true, true, true, true, true, false, true, true, true, true, true };

	/// <summary>
	/// A value of 0 marks a pending video ad as a revive. VideoAdsClosedCallBack resets it to -1
	/// after every close.
	/// </summary>
	public static int VideoAdsType = -1;
	private static int bonusCount = 0;
	private static string bonusTime = "0";

	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;

	private bool isPause;

	public static string[] coinSkus = {
        "adfree_249"
	};

	private void Init () {
		Debug.Log ("**************Platform Unity Init:" + Debug.isDebugBuild);
		// Debug builds never touch the Java side, so every bridge call below takes its fallback
		// path.
		if (Debug.isDebugBuild) {
			currentActivity = null;
			return;
		}

		// The activity is fetched once and cached in static fields, so a later Awake reuses it.
		if (currentActivity == null) {
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		Debug.Log ("**************Platform Unity InitX:" + currentActivity);
	}

	public void CreateBilling () {
		Debug.Log ("Platform createBilling");
		if(currentActivity != null) {
			// The SKUs go to Java as one string joined with '#'; with the single current SKU, the
			// string is just that SKU.
			currentActivity.Call ("internalCreateBilling", new object[]{string.Join("#", coinSkus)});
		}
	}

	public static void Billing (string skuid) {
		Debug.Log ("Platform Billing >_< id:[" + skuid + "]");
		if (currentActivity != null) {
			currentActivity.Call ("internalBilling", new object[]{skuid});
		}
	}

	public static void ShowAdsBanner () {
		if (currentActivity != null) {
			currentActivity.Call ("internalShowAdsBanner");
		}
	}

	public static void HideAdsBanner () {
		if (currentActivity != null) {
			currentActivity.Call ("internalHideAdsBanner");
		}
	}

	public static void ShowAdsInterstitial () {
		Debug.Log ("Platform ShowInterstitial >_<");

		if (currentActivity != null) {
			currentActivity.Call ("internalShowAdsInterstitial");
		}
	}

	public static void ShowVideoAds () {
		Debug.Log ("Platform ShowVideoAds >_<");
		if (currentActivity != null) {
			currentActivity.Call ("internalShowVideoAds");
		}
	}

	public static bool IsVideoAdsReady () {
		if (currentActivity != null) {
			return currentActivity.Call<bool>("internalIsVideoAdsReady");
		}
		return false;
	}

	public void VideoAdsReadyCallBack (string adsType) {
		Debug.Log ("Platform VideoAdsReadyCallBack " + adsType);
	}

	public void VideoAdsClosedCallBack (string adsType) {
		Debug.Log ("video ads callback : " + adsType + "  " + VideoAdsType);

		// Only a close while VideoAdsType is 0 grants the revive. Resetting to -1 keeps a later
		// close from granting it again.
		if (VideoAdsType == 0) {
			Messenger.Broadcast("Messenger_Revive");
			FlurryManager.RecordFlurry (FlurryManager.Event_Ads.Ads_Reward, "times");
		}

		VideoAdsType = -1;
		FlurryManager.RecordFlurry (FlurryManager.Event_VideoAds.finish, adsType);
	}
	
	public void VideoAdsSkippedCallBack (string adsType) {
		FlurryManager.RecordFlurry (FlurryManager.Event_VideoAds.skip, adsType);
		FlurryManager.RecordFlurry (FlurryManager.Event_Ads.Ads_Reward, "skip");
		Messenger.Broadcast ("Messenger_AdsSkip");
	}

	public static bool IsAdsFree () {
		Debug.Log ("Platform IsAdsFree >_<" + currentActivity);
		if (currentActivity != null) {
			return currentActivity.Call<bool> ("internalIsAdsFree");
		}
		return false;
	}
	
	public static void SetAdsFree () {
		Debug.Log ("Platform SetAdsFree >_<" + currentActivity);
		if (currentActivity != null) {
			currentActivity.Call ("setAdsFree", new object[] {true});
		}
	}

	public static long GetTimeLeft () {
		if (currentActivity != null) {
			return currentActivity.Call<long> ("internalGetTimeLeft");
		}
		// Returns -1 without an activity; TestTest treats any negative value as loading finished.
		return -1;
	}

	public static void HideFakeLoading() {
		Debug.Log ("Platform HideFaceLoading >_<" + currentActivity);
		if (currentActivity != null) {
			currentActivity.Call ("internalHideFakeLoading");
		}
	}

	public static long GetServerTime () {
		Debug.Log ("Platform GetServerTime >_<");
		if (currentActivity != null) {
			return currentActivity.Call<long> ("internalGetServerTime");
		}
		// Returns -1 without an activity. GetBonusCount and SetBonusCount treat that as no server
		// time and skip the daily bonus.
		return -1;
	}

	public static void Rating () {
		Debug.Log ("Platform Rating >_<");
		if (currentActivity != null) {
			currentActivity.Call ("internalRating");
		}
	}

	public static bool CheckNetworkAccess() {
		Debug.Log("platform CheckNetworkAccess");
		if(currentActivity != null) {
			return currentActivity.Call<bool>("CheckNetworkAccess");
		}
		// Without an activity, the network is reported as available.
		return true;
	}

	public static void FlurryLogEvent (string eventName) {
		if (currentActivity != null) {
			currentActivity.Call ("flurryLogEvent", new object[]{eventName});
		}
	}

	public static void FlurryLogEventMap(string title, string name, string value)
	{
		if (currentActivity != null) {
			currentActivity.Call ("flurryLogEventMap", new object[] {title, name, value});
		}
	}

	private static void InitDailyBonus () {
		// -1 marks a player who has never claimed; BonusTime holds the server time of the last
		// claim as a string.
		bonusCount = PlayerPrefs.GetInt ("BonusCount", -1);
		bonusTime = PlayerPrefs.GetString ("BonusTime", "0");
	}

	public static int GetBonusAlreadyGot() {
		return bonusCount;
	}

	public static int GetBonusCount () {
		// Returns -1 when the server time is unknown or today's bonus is already taken, and 0
		// before the first claim. Otherwise it returns the index after the last claimed one.
		long now = GetServerTime ();
		if (now <= 0)
			return -1;
		long bt = 0;
		if (!long.TryParse (bonusTime, out bt)) {
			bt = now;
		}

		// Day indices are compared rather than elapsed time. With bt 86500 and now 172850, 2 - 1
		// gives 1 day, although only 86350 units have passed. If bonusTime cannot be parsed, bt
		// equals now and days is 0.
		long days = now / XDAY - bt / XDAY;
		
		Debug.Log ("days: " + bt + "  " + now + "  " + days + "   " + bonusCount);
		if (bonusCount == -1) {
			return 0;
		} else if (days < 1) {
			return -1;
		} else {
			return bonusCount + 1;
		}
	}

	public static void SetBonusCount () {
		long now = GetServerTime ();
		if (now <= 0)
			return;
		long bt = 0;
		if (!long.TryParse (bonusTime, out bt)) {
			bt = now;
		}

		long days = now / XDAY - bt / XDAY;
		
		Debug.Log ("days: " + bt + "  " + now + "  " + days);
		// The first claim starts the count at 0. Later claims advance it only on a later day, so a
		// second claim on the same day changes nothing.
		if (bonusCount == -1) {
			bonusCount = 0;
			bonusTime = now.ToString();
			PlayerPrefs.SetInt("BonusCount", bonusCount);
			PlayerPrefs.SetString ("BonusTime", bonusTime);
		} else if (days > 0) {
			bonusCount ++;
			bonusTime = now.ToString();
			PlayerPrefs.SetInt ("BonusCount", bonusCount);
			PlayerPrefs.SetString ("BonusTime", bonusTime);
		}
	}

	public static string GetPhoneModel() {
		if (currentActivity != null)
			return currentActivity.Call<string>("getModel");
		return string.Empty;
	}

	public static void ShareImage(string imagePath, string text, int extraData) {
		if(currentActivity != null) {
			currentActivity.Call("shareImage", new object[] {imagePath, text, extraData});
		}
	}

	public static void ToastLong(string toastString) {
		if(currentActivity != null) {
			currentActivity.Call("showToastLong", new object[] {toastString});
		}
	}

	public static void ToastShort(string toastString) {
		if(currentActivity != null) {
			currentActivity.Call("showToastShort", new object[] {toastString});
		}
	}

	/// <summary>
	/// Coroutine to run with StartCoroutine. It waits for the end of the frame so the rendered
	/// frame can be read, then copies the screen into an RGB texture. It saves that as a PNG under
	/// persistentDataPath, named by the current file time, frees the texture and passes the file
	/// path to onFinish.
	/// </summary>
	public IEnumerator TakeScreenshot(System.Action onStart, System.Action<string> onFinish) {
		if(onStart != null)
			onStart();

		yield return new WaitForEndOfFrame ();
		ToastLong("Wait a moment, we are taking a photo..");
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);
		
		string imagePath = Application.persistentDataPath + "/" + DateTime.Now.ToFileTime().ToString() + ".png";
		System.IO.File.WriteAllBytes (imagePath, screenshot);

		if(onFinish != null)
			onFinish(imagePath);
	}

	public static long GetPhoneMemory () {
		Debug.Log ("Platform GetPhoneMemory >_<");
		if(currentActivity != null) {
			return currentActivity.Call<long> ("getPhoneMemory");
		}
		return 400;
	}

	public static int GetAPILevel () {
		Debug.Log ("Platform GetAPILevel >_<");
		if(currentActivity != null) {
			return currentActivity.Call<int> ("getAPILevel");
		}
		return 20;
	}

	public static void SetNotificationStatus (bool isNotificationOn) {
		Debug.Log ("Platform SetNotification >_<" + currentActivity);
		if(currentActivity != null) {
			currentActivity.Call ("setNotificationStatus", new object[] {isNotificationOn});
		}
	}

	public static bool IsNotificationOn () {
		Debug.Log ("Platform IsNotificationOn >_<" + currentActivity);
		if(currentActivity != null) {
			return currentActivity.Call<bool> ("isNotificationOn");
		}

		return true;
	}

	public static void SetNotificationAlarm () {
		Debug.Log ("Platform SetNotificationAlarm >_<" + currentActivity);
		if(currentActivity != null) {
			currentActivity.Call ("setNotificationAlarm");
		}
	}

	public static void CancelAllNotificationAlarm () {
		if(currentActivity != null) {
			currentActivity.Call ("CancelAllNotification");
		}
	}

	public static void Vibrate (int milliSecond = 50) {
		if (currentActivity != null) {
			currentActivity.Call ("Vibrate", new object[] {milliSecond});
		}
	}

	// typeA == true : hardcode
	public static bool GetIsTypeA () {
		return true;
	}

	public static bool IsInterstitialAdReady () {
		if (currentActivity != null) {
			return currentActivity.Call<bool> ("IsInterstitialAdReady");
		}
		return false;
	}

	public void OnInterstitialAdClosed (string str) {
		Debug.Log ("OnInterstitialAdClosed callback");
		AdsController.Instance.ResetFullScreenAd ();
		Messenger.Broadcast ("Messenger_CloseInterstitialAd");
	}

	public static bool IsBannerAdsReady() {
		if (currentActivity != null) {
			return currentActivity.Call<bool>("IsBannerAdsReady");
		}
		return false;
	}

	public void OnApplicationQuit () {
		SetNotificationAlarm ();
		// Destroying the object and clearing _instance lets a later Instance access build a fresh
		// bridge.
		Destroy (gameObject);
		_instance = null;
	}

	void OnApplicationPause () {
		isPause = true;
	}
	void OnApplicationFocus (bool focus) {
		// Losing focus schedules the reminder alarm; regaining focus cancels all pending
		// notifications.
		if (!focus) {
			SetNotificationAlarm ();
		} else {
			CancelAllNotificationAlarm ();
		}
	}
}
