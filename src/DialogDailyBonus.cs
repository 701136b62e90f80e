/*
 * Seven-day daily reward dialog. On first wake it builds or reuses seven reward buttons. Each time
 * it is shown, it asks Platform which day can be claimed and paints claimed, current and upcoming
 * days with different backgrounds. Clicking the current day's button adds that day's coins through
 * DoodlePref and records the claim with Platform.SetBonusCount. Any click closes the dialog, which
 * is destroyed after hiding. OnAwakeInit must run before Init, because Init indexes buttonBonus
 * and lightArray.
 */
using UnityEngine;
using Doodle;

public class DialogDailyBonus : Dialog, OnButtonClickListener {

	private const int BONUS_ITEM_COUNT = 7;

	public Transform itemRoot;
	public GameObject buttonClose;

	public GameObject bonusItemPrefab;

	public Transform[] buttonBonus;
	private GameObject[] lightArray;
	private int bonusIndex;

	public string bgYesterday = "beijing2";
	public string bgToday = "beijing1";
	public string bgTomorrow = "beijing0";

	/// <summary>
	/// Coins for day indices 0 to 6; a stored streak wraps around the week, so a bonus index of 8
	/// pays dailyReward[1].
	/// </summary>
	public static int[] dailyReward = {100, 125, 150, 175, 205, 235, 300};

	public override int Key () {
		return 8;
	}

	public override void OnAwakeInit () {
		windowData.destroyAfterHide = true;

		GameHelper.InitButtonClickListener (buttonClose, 100, this);

		// Buttons are generated only when the inspector did not supply exactly seven of them.
		// lightArray is allocated either here or in the check just below.
		if(buttonBonus == null || buttonBonus.Length != BONUS_ITEM_COUNT) {
			buttonBonus = new Transform[BONUS_ITEM_COUNT];
			lightArray = new GameObject[BONUS_ITEM_COUNT];

			for(int i = 0; i < BONUS_ITEM_COUNT; i ++) {
				GameObject item = Instantiate(bonusItemPrefab) as GameObject;
				item.transform.parent = itemRoot;
				item.transform.localScale = Vector3.one;
				item.transform.localEulerAngles = Vector3.zero;
				// Integer division pairs the items into rows: items 0 and 1 sit at y 180, items 2
				// and 3 at 40, and items 4 and 5 at -100. The seventh item sits alone at y -240,
				// centred at x 0. Even indices sit left at x -100 and odd indices right at x 100.
				float pos_y = 180 - 140 * (i / 2);
				if(i == BONUS_ITEM_COUNT - 1) {
					item.transform.localPosition = new Vector3(0f, pos_y, 0f);
				} else {
					item.transform.localPosition = new Vector3(i % 2 == 0 ? -100 : 100, pos_y, 0f);
				}
				buttonBonus[i] = item.transform;
			}

		}
		if(lightArray == null) {
			lightArray = new GameObject[BONUS_ITEM_COUNT];
		}

		for(int i = 0; i < BONUS_ITEM_COUNT; i ++) {
			buttonBonus[i].Find("count").GetComponent<UILabel>().text = string.Empty + dailyReward[i];
			buttonBonus[i].Find("day/Label").GetComponent<UILabel>().text = "DAY  " + (1 + i);
			ChangeSpriteName(buttonBonus[i].Find("image").gameObject, "jinbi" + (1 + i));
			// Each bonus button's id is its day index, 0 to 6, which OnButtonClick compares with
			// bonusIndex; the close button uses id 100.
			GameHelper.InitButtonClickListener(buttonBonus[i].gameObject, i, this);

			Transform tmp = buttonBonus[i].Find("light");
			if(tmp != null) {
				lightArray[i] = tmp.gameObject;
			}
		}
	}

	public override void OnShowWindow (WindowCoreData data = null) {
		base.OnShowWindow (data);

		Init ();
	}

	public void OnButtonClick (string buttonName, int buttonId) {
		// Only a click on today's button pays out. When bonusIndex is -1 no button id matches, so
		// any click just closes the dialog.
		if(buttonId != 100 && buttonId == bonusIndex) {
			if(buttonId >= 0 && buttonId < buttonBonus.Length && bonusIndex >= 0) {
				buttonBonus[bonusIndex % BONUS_ITEM_COUNT].GetComponent<UIButton>().enabled = false;
				
				DoodlePref.Instance.AddCoins(dailyReward[bonusIndex % BONUS_ITEM_COUNT]);
				Platform.SetBonusCount ();
			}
		}
		Dismiss();
	}

	public void Init () {
		bonusIndex = Platform.GetBonusCount();
		Debug.Log ("---bonus dialog init: " + bonusIndex);
		// -1 means nothing can be claimed now, so days up to the stored claim count mod 7 show as
		// claimed. In C# -1 % 7 stays -1, so a player who has never claimed sees every day as
		// upcoming.
		if(bonusIndex == -1) {
			int alreadyGotBonus = Platform.GetBonusAlreadyGot();
			alreadyGotBonus %= BONUS_ITEM_COUNT; 
			for(int i = 0; i < BONUS_ITEM_COUNT; i ++) {
				ChangeButtonSpriteName(buttonBonus[i].gameObject, (i <= alreadyGotBonus ? bgYesterday : bgTomorrow));
				NGUITools.SetActive(lightArray[i], false);
			}
			return ;
		}
		// Wraps the streak into the week. For example, a count of 9 gives index 2: day 2 is lit,
		// days 0 and 1 show as claimed, and days 3 to 6 show as upcoming.
		bonusIndex %= BONUS_ITEM_COUNT;

		if(bonusIndex >= 0 && bonusIndex < BONUS_ITEM_COUNT) {
			ChangeButtonSpriteName(buttonBonus[bonusIndex].gameObject, bgToday);
			NGUITools.SetActive(lightArray[bonusIndex], true);
		}
		for(int i = 0; i < BONUS_ITEM_COUNT; i ++) {
			if(i == bonusIndex) continue;
			ChangeButtonSpriteName(buttonBonus[i].gameObject, (i < bonusIndex ? bgYesterday : bgTomorrow));
			NGUITools.SetActive(lightArray[i], false);
		}
	}

	public static void ChangeSpriteName (GameObject go, string spriteName) {
		if(go == null) return ;

		UISprite sprite = go.GetComponent<UISprite>();
		if(sprite == null) return ;

		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();
	}

	/// <summary>
	/// Every button state gets the same sprite, so hovering or pressing does not swap the day's
	/// background back.
	/// </summary>
	public static void ChangeButtonSpriteName (GameObject go, string spriteName) {
		ChangeSpriteName(go, spriteName);
		UIButton button = go.GetComponent<UIButton>();
		if(button == null) return ;

		button.normalSprite = spriteName;
		button.disabledSprite = spriteName;
		button.pressedSprite = spriteName;
		button.hoverSprite = spriteName;
	}
}
