/*
 * Manual ad test screen. It hides the native loading view on wake, then draws four buttons that
 * show the banner, hide the banner, show an interstitial and show a video ad.
 */
using UnityEngine;

public class TestPlatform : MonoBehaviour {

	void Awake () {
		Platform.HideFakeLoading ();
	}

	public void Update () {
	}

	void OnGUI () {
		// The font size and button rectangles scale with the screen. Each button is 80% of the
		// width and 10% of the height, centred horizontally, with its top at 5%, 17.5%, 30% and
		// 50% of the height.
		GUI.skin.button.fontSize = (int)(0.05f * Screen.height);
		Rect ButtonShowBannerAds = new Rect (0.1f * Screen.width, 0.05f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
		if(GUI.Button(ButtonShowBannerAds, "Show BannerAds")) {
			Platform.ShowAdsBanner ();
		}
		Rect ButtonHideBannerAds = new Rect (0.1f * Screen.width, 0.175f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
		if(GUI.Button(ButtonHideBannerAds, "Hide BannerAds")) {
			Platform.HideAdsBanner ();
		}
		Rect ButtonShowFullScreen = new Rect (0.1f * Screen.width, 0.3f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
		if(GUI.Button(ButtonShowFullScreen, "Show FulllScreenAds")) {
			Platform.ShowAdsInterstitial ();
		}
		Rect ButtonShowVideoAds = new Rect (0.1f * Screen.width, 0.5f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
		if(GUI.Button(ButtonShowVideoAds, "Show VideoAds")) {
			Platform.ShowVideoAds ();
		}
	}
}
