using UnityEngine;

/// <summary>
/// The screen after a death: revive after a rewarded video, once per level, or restart the level.
/// </summary>
public class DeadUI : UIFrame.BaseUI
{
	public GameObject reviveBtn;

	public GameObject restartBtn;

	void Awake () {
		UIEventListener.Get(reviveBtn).onClick = ClickRevive;
		UIEventListener.Get(restartBtn).onClick = ClickRestart;
	}

	public override void Init () {
		base.Init();
		NGUITools.SetActive(reviveBtn, !GameController.GetIsHasSurvive());
	}

	// Platform's video-closed callback broadcasts Messenger_Revive for type 0.
	void ClickRevive (GameObject go) {
		SoundController.Instance.PlayEffect(SoundsType.Button);
		Platform.VideoAdsType = 0;
		Platform.ShowVideoAds();
	}

	void ClickRestart (GameObject go) {
		SoundController.Instance.PlayEffect(SoundsType.Button);
		Messenger.Broadcast("Messenger_OpenTransitionUI");
	}
}
