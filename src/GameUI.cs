using UnityEngine;

/// <summary>
/// The screen during play: level, score, combo tips and the swipe hint.
/// </summary>
public class GameUI : UIFrame.BaseUI
{
	// True while one of the buttons is held, so the tower does not turn under it.
	public static bool IsPressGameUIBtn;

	public GameObject[] buttons;

	public UILabel level;

	public UILabel score;

	public UILabel motivateTip;

	public UILabel continueTip;

	public GameObject swipeHint;

	void Awake () {
		foreach (GameObject btn in buttons) {
			UIEventListener.Get(btn).onPress = PressBtn;
		}
		Messenger.AddListener("Messenger_StartGame", ShowSwipeHint);
		Messenger.AddListener("Messenger_TurnCylinder", HideSwipeHint);
		Messenger.AddListener<int>("Messenger_ShowMotivateTip", ShowMotivateTip);
		Messenger.AddListener<int>("Messenger_ShowContinueTip", ShowContinueTip);
	}

	public override void Init () {
		base.Init();
		IsPressGameUIBtn = false;
		level.text = "Level " + PlayerPrefsManger.CURRLEVEL;
		motivateTip.alpha = 0;
		continueTip.alpha = 0;
	}

	void Update () {
		score.text = UIFrame.UIManager.Instance.GetCurrScore().ToString();
	}

	void PressBtn (GameObject go, bool isPressed) {
		IsPressGameUIBtn = isPressed;
	}

	void ShowSwipeHint () {
		NGUITools.SetActive(swipeHint, true);
	}

	void HideSwipeHint () {
		NGUITools.SetActive(swipeHint, false);
	}

	// The combo the ball had when it bounced.
	void ShowMotivateTip (int continuousCount) {
		motivateTip.text = continuousCount >= 10 ? "Amazing!" : continuousCount >= 5 ? "Perfect!" : "Great!";
		ShowTip(motivateTip);
	}

	// The platforms passed in a row, counting the one just passed.
	void ShowContinueTip (int continuousCount) {
		if (continuousCount > 0) {
			continueTip.text = "x" + (continuousCount + 1);
			ShowTip(continueTip);
		}
	}

	void ShowTip (UILabel tip) {
		tip.alpha = 1;
		TweenAlpha.Begin(tip.gameObject, 1f, 0);
	}
}
