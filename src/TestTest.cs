/*
 * Test driver polled every frame. It hides the loading view once the native timer runs out, then
 * shows one interstitial, then opens the daily bonus dialog when a bonus can be claimed. Keys D
 * and R open the bonus and rate dialogs, and Escape closes an open dialog or shows the exit
 * dialog.
 */
using UnityEngine;
using Doodle;

public class TestTest : MonoBehaviour {

	/// <summary>
	/// Static flags make each one-time step happen once per run, even if this component is created
	/// again.
	/// </summary>
	private static bool isDailyBonusShowed;

	private DialogRate dialogRate;
	private DialogDailyBonus dialogDailyBonus;

	private static bool isFullScreenShowed;
	private static bool isFakeLoadingHided;

	void Update () {
		if (!isFakeLoadingHided && Platform.GetTimeLeft () < 0) {
			isFakeLoadingHided = true;
			Platform.HideFakeLoading();
		}
		if (isFakeLoadingHided && !isFullScreenShowed) {
			isFullScreenShowed = true;
			Platform.ShowAdsInterstitial ();
		}
		if (isFakeLoadingHided && !isDailyBonusShowed) {
			if(Platform.GetBonusCount () >= 0) {
				isDailyBonusShowed = true;
				dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
				// Clearing the reference on destroy lets Escape fall through to the next dialog or
				// to the exit dialog.
				dialogDailyBonus.SetOnDestroyAction(delegate {
					dialogDailyBonus = null;
					Debug.Log("dialogDailyBonus onDestroy action callback!");
				});
			}
		}

		if (Input.GetKeyUp (KeyCode.D)) {
			dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
			dialogDailyBonus.SetOnDestroyAction(delegate {
				dialogDailyBonus = null;
				Debug.Log("dialogDailyBonus onDestroy action callback!");
			});
		}
		if (Input.GetKeyUp (KeyCode.R)) {
			dialogRate = UIWindowBase.ShowStatic("DoodleHelper/dialogRate") as DialogRate;
			dialogRate.SetOnDestroyAction(delegate {
				dialogRate = null;
				Debug.Log("dialograte onDestroy action callback!");
			});
		}

		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(dialogDailyBonus != null) {
				dialogDailyBonus.Dismiss();
			} else if(dialogRate != null) {
				dialogRate.Dismiss();
			} else {
				UIWindowBase.ShowStatic("DoodleHelper/dialogExit");
			}
		}
	}
}
