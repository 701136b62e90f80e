/*
 * Resets the saved records for ball IDs 1 to 5, lets the player choose a basketball or football
 * theme, and loads scene 1 on play. The choice is kept in the static themeType, which outlives the
 * scene load.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {

	public static ThemeType themeType = ThemeType.BasketBall02;

	public GameObject basketballBg;

	public GameObject footballBg;

	void Awake () {
        // This runs on every Awake, so each visit to this scene overwrites the saved data for ball
        // IDs 1 through 5 with BallData(0, true).
        PlayerPrefsManger.SetBallData(1, new BallData(0, true));
        PlayerPrefsManger.SetBallData(2, new BallData(0, true));
        PlayerPrefsManger.SetBallData(3, new BallData(0, true));
        PlayerPrefsManger.SetBallData(4, new BallData(0, true));
        PlayerPrefsManger.SetBallData(5, new BallData(0, true));
        Messenger.Broadcast<int>("Messenger_ChangeSelectBall", 1);
        PlayerPrefsManger.SetBallID(1);
        // Repeats every 2 seconds, starting 0.1 s in, for as long as this object exists; nothing
        // here cancels it.
        InvokeRepeating("HideFakeLoading",0.1f,2f);
    }

    void HideFakeLoading()
    {
        Platform.HideFakeLoading();
    }

	public void ClickBasketball()
	{
		themeType = ThemeType.BasketBall02;
		NGUITools.SetActive(basketballBg, true);
		NGUITools.SetActive(footballBg, false);
		PlayerPrefsManger.SetBallID(1);
	}

	public void ClickFootBall()
	{
		themeType = ThemeType.football01;
		NGUITools.SetActive(footballBg, true);
		NGUITools.SetActive(basketballBg, false);
		PlayerPrefsManger.SetBallID(5);
	}

	public void ClickPlay()
	{
		Application.LoadLevel(1);
	}
}
