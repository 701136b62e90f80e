/*
 * Rate-the-app prompt with a close button and a rate button. The rate button closes the dialog and
 * then asks the platform to open rating. The dialog is destroyed after hiding.
 */
using UnityEngine;
using Doodle;

public class DialogRate : Dialog, OnButtonClickListener {

	public UIButton buttonClose;
	public UIButton buttonRate;
	
	public UIAtlas atlas;
	public string darkSpriteName = "Mask02";

	public override int Key() {
		return 8;
	}

	public override void OnAwakeInit () {
		windowData.destroyAfterHide = true;

		GameHelper.InitButtonClickListener(buttonClose, 10001, this);
		GameHelper.InitButtonClickListener(buttonRate, 10002, this);
	}

	/// <summary>
	/// Replaces the modal background's sprite with darkSpriteName taken from this dialog's atlas.
	/// </summary>
	public override void OnAddColliderBg (GameObject obj) {
		if(obj == null) return ;
		UISprite sprite = obj.GetComponent<UISprite>();
		if(sprite == null) return ;

		sprite.atlas = atlas;
		sprite.spriteName = darkSpriteName;
	}

	public void OnButtonClick (string buttonName, int buttonId) {
		SoundManager.PlaySound(SoundManager.SOUND_BUTTON, true, false);

		// Button ids other than 10001 and 10002 only play the click sound and leave the dialog
		// open.
		switch(buttonId) {
		case 10001:
			Dismiss();
			break;
		case 10002:
			Dismiss();
			Platform.Rating();
			break;
		}
	}
}
