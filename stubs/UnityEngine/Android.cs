// Plain stand-in for the Android device, ads, billing and analytics side that the game reaches through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity. The activity prints each call;
// ads are always ready and close at once, telling the "Platform" object with SendMessage a frame
// later as the SDK does; billing never answers with a purchase.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject {
		static bool adsFree, notificationOn = true;

		public void Call (string method, params object[] args) { Call<object>(method, args); }

		public T Call<T> (string method, params object[] args) {
			Debug.Log("Android: " + method + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
			return (T)Answer(method, args);
		}

		static object Answer (string method, object[] args) {
			switch (method) {
			case "internalIsVideoAdsReady": case "IsInterstitialAdReady": case "IsBannerAdsReady":
			case "CheckNetworkAccess": return true;
			case "internalShowAdsInterstitial": Callback("OnInterstitialAdClosed", "interstitial"); return null;
			case "internalShowVideoAds": Callback("VideoAdsClosedCallBack", "rewarded"); return null;
			case "internalIsAdsFree": return adsFree;
			case "setAdsFree": adsFree = (bool)args[0]; return null;
			case "isNotificationOn": return notificationOn;
			case "setNotificationStatus": notificationOn = (bool)args[0]; return null;
			case "internalGetServerTime": return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			case "internalGetTimeLeft": return -1L;   // the loading screen has already run out
			case "getPhoneMemory": return 2048L;
			case "getAPILevel": return 28;
			case "getModel": return "Android stand-in";
			}
			return null;
		}

		// The SDK's message reaches the scene on a later frame, not inside the call.
		static void Callback (string method, string arg) {
			GameObject target = GameObject.Find("Platform");
			target?.GetComponent<MonoBehaviour>().StartCoroutine(Deliver(target, method, arg));
		}

		static IEnumerator Deliver (GameObject target, string method, string arg) {
			yield return null;
			target.SendMessage(method, arg);
		}

		public override string ToString () => "UnityPlayerActivity";
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) { }

		public T GetStatic<T> (string field) => (T)(object)new AndroidJavaObject();
	}
}
