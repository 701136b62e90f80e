/*
 * Level-complete screen. Init fills in the current and best scores, picking either a plain
 * best-score line or an animated new-best badge, and schedules the pass animation. Two seconds in,
 * it either shows the next-level button or, when RateController's condition holds, opens the
 * rating popup and waits for Messenger_ClickRateBtn before showing it. The next-level button
 * broadcasts Messenger_OpenTransitionUI. ClickNext steps through the stage story's later chat
 * lines, with currChatIndex as the shared position.
 */
using UnityEngine;

public class SuccessUI : UIFrame.BaseUI
{
    public UIWidget sucessLabelBg;

    public UILabel passLabel;

    public TweenAlpha passLabelTweenAlpha;

    public TweenPosition passLabelTweenPosition;

    public TweenScale passLabelTweenScale;

    public GameObject npcBall;

    public GameObject chatPanel;

    public UILabel chatText;

    /// <summary>
    /// Which line ClickNext shows next: 1 shows chat02, 2 shows chat03, and any other value ends
    /// the chat.
    /// </summary>
    int currChatIndex = 0;

    public UILabel currScore;

    public UILabel bestScore;

    public UILabel bestScoreLabel;

    public UILabel passLevelLabel01;

    public UILabel passLevelLabel02;

    UITweener[] passLevelLabel01Tweeners;

    UITweener[] passLevelLabel02Tweeners;

    public UITweener levelPassTween;

    public GameObject newBestObj;

    public UILabel newBestLabel01;

    public UILabel newBestLabel02;

    public TweenAlpha ta01;

    public TweenAlpha ta02;

    public TweenScale ts01;

    public DeadUILevel deadUILevel;

    public TweenPosition passTP;

    public TweenAlpha passTA;

    public TweenScale passTS;

    public GameObject nextLevelBtn;

    public TweenScale nextLevelTS;

    public TweenAlpha nextLevelTA;

    public UILabel level;

    public override void Init()
    {
        base.Init();

        // Scheduled steps in order: AfterChat through CheckIsChat at 0.01 s, the pass tween at 0.1
        // s, the new-best tip at 0.5 s, then the next-level button or the rate popup at 2 s.
        Invoke("ShowLevelPassTween", 0.1f);

        CheckRate();

        // The mask stays almost transparent until Init1 sets it to full alpha.
        bgMask.GetComponent<UISprite>().alpha = 0.003921569f;

        NGUITools.SetActive(chatPanel, false);

        sucessLabelBg.alpha = 0;
        Invoke("CheckIsChat", 0.01f);

        currScore.text = UIFrame.UIManager.Instance.GetCurrScore().ToString();
        bestScore.text = "" + Mathf.Max(PlayerPrefsManger.GetCurrBestScore(), UIFrame.UIManager.Instance.GetCurrScore());
        bestScoreLabel.text = "Best:" + Mathf.Max(PlayerPrefsManger.GetCurrBestScore(), UIFrame.UIManager.Instance.GetCurrScore());

        // With >=, matching the stored best also counts as a new best; e.g. stored 120 and current
        // 120 shows the badge with 120.
        if (UIFrame.UIManager.Instance.GetCurrScore() >= PlayerPrefsManger.GetCurrBestScore())
        {
            NGUITools.SetActive(bestScore.transform.parent.gameObject, false);
            NGUITools.SetActive(newBestObj, true);

            newBestLabel01.text = Mathf.Max(PlayerPrefsManger.GetCurrBestScore(), UIFrame.UIManager.Instance.GetCurrScore()).ToString();
            newBestLabel02.text = Mathf.Max(PlayerPrefsManger.GetCurrBestScore(), UIFrame.UIManager.Instance.GetCurrScore()).ToString();

            Invoke("PlayNewBestTip", .5f);

            if (ta01 != null)
            {
                ta01.enabled = false;
            }

            if (ta02 != null)
            {
                ta02.enabled = false;
            }

            if (ts01 != null)
            {
                ts01.enabled = false;
                // These tweens are stopped and the badge scaled to zero, so it stays hidden until
                // PlayNewBestTip replays them.
                ts01.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            NGUITools.SetActive(bestScore.transform.parent.gameObject, true);
            NGUITools.SetActive(newBestObj, false);
            // With no new best, the best-score line is placed at y −43.
            bestScore.transform.parent.localPosition = Vector3.up * (-43);
        }

        NGUITools.SetActive(nextLevelBtn, false);
        NGUITools.SetActive(passTA.gameObject, false);
        level.text = "Level " + (PlayerPrefsManger.CURRLEVEL - 1);
    }

    void ShowLevelPassTween()
    {
        NGUITools.SetActive(passTA.gameObject, true);
        // Each tween is disabled, rewound and re-enabled before PlayForward, so it restarts from
        // its start value even if it played on an earlier showing.
        passTA.enabled = false;
        passTP.enabled = false;
        passTS.enabled = false;

        passTA.ResetToBeginning();
        passTP.ResetToBeginning();
        passTS.ResetToBeginning();

        passTA.enabled = true;
        passTP.enabled = true;
        passTS.enabled = true;

        passTA.PlayForward();
        passTP.PlayForward();
        passTS.PlayForward();
    }

    void CheckRate()
    {
        if (!RateController.Instance.CheckCondition())
        {
            Invoke("Init1", 2);
        }
        else
        {
            Invoke("ShowRate", 2);
        }
    }

    void ShowRate()
    {
        // This listener exists only while the popup is open; CloseRate removes it on the first
        // Messenger_ClickRateBtn, which either RateUI button sends.
        Messenger.AddListener("Messenger_ClickRateBtn", CloseRate);
        Messenger.Broadcast("Messenger_OpenRateUI");
    }

    void CloseRate()
    {
        Messenger.RemoveListener("Messenger_ClickRateBtn", CloseRate);
        Init1();
    }

    public void Init1()
    {
        bgMask.GetComponent<UISprite>().alpha = 1;
        NGUITools.SetActive(nextLevelBtn, true);
        // The button appears with its collider off and only accepts clicks after nextLevelTA's
        // duration has passed.
        nextLevelBtn.collider.enabled = false;
        nextLevelTA.enabled = false;
        nextLevelTA.ResetToBeginning();
        nextLevelTA.enabled = true;
        nextLevelTA.PlayForward();
        Invoke("EnableNextLevelBtn", nextLevelTA.duration);
    }

    void EnableNextLevelBtn()
    {
        nextLevelBtn.collider.enabled = true;
    }

    void PlayNewBestTip()
    {
        if (ta01 != null)
        {
            ta01.ResetToBeginning();
            ta01.Play();
        }

        if (ta02 != null)
        {
            ta02.ResetToBeginning();
            ta02.Play();
        }

        if (ts01 != null)
        {
            ts01.ResetToBeginning();
            ts01.Play();
        }
    }

    void NextLevel()
    {
        Messenger.Broadcast("Messenger_OpenTransitionUI");
    }

    void StartGame()
    {
        Messenger.RemoveListener("Messenger_ClickRateBtn", StartGame);
        Messenger.Broadcast("Messenger_OpenTransitionUI");
    }

    void ShowPassLabel()
    {
        passLevelLabel01.text = "LEVEL " + (PlayerPrefsManger.CURRLEVEL - 1) + "";
        passLevelLabel02.text = "LEVEL " + (PlayerPrefsManger.CURRLEVEL - 1) + "";

        // The label's tweeners are looked up once and cached; the empty check looks again if the
        // first lookup found none.
        if (passLevelLabel02Tweeners == null || passLevelLabel02Tweeners.Length == 0)
        {
            passLevelLabel02Tweeners = passLevelLabel02.GetComponents<UITweener>();
        }

        for (int i = 0; i < passLevelLabel02Tweeners.Length; i++)
        {
            passLevelLabel02Tweeners[i].enabled = true;
            passLevelLabel02Tweeners[i].ResetToBeginning();
        }

        levelPassTween.enabled = true;
        levelPassTween.ResetToBeginning();
    }

    void CheckIsChat()
    {
        // Goes straight to AfterChat, so the chat panel and NPC stay hidden and the pass label
        // plays.
        AfterChat();
        return;
    }

    void ClickNext()
    {
        if (currChatIndex == 1)
        {
            string new_Msg = DataManager.GetStageStoryByID(PlayerPrefsManger.CURRLEVEL - 1).chat02;
            chatText.text = new_Msg;
            currChatIndex += 1;
            // A null, empty or literal "NULL" line ends the story: the chat closes and ClickNext
            // stops listening for mask clicks.
            if (new_Msg == null || new_Msg == string.Empty || new_Msg == "NULL")
            {
                AfterChat();
                Messenger.RemoveListener("Messenger_ClickUIMask", ClickNext);
            }
        }
        else if (currChatIndex == 2)
        {
            string new_Msg = DataManager.GetStageStoryByID(PlayerPrefsManger.CURRLEVEL - 1).chat03;
            chatText.text = new_Msg;
            currChatIndex += 1;
            if (new_Msg == null || new_Msg == string.Empty || new_Msg == "NULL")
            {
                AfterChat();
                Messenger.RemoveListener("Messenger_ClickUIMask", ClickNext);
            }
        }

        else
        {
            // Any index other than 1 or 2, including the starting 0, closes the chat at once.
            AfterChat();
            Messenger.RemoveListener("Messenger_ClickUIMask", ClickNext);
        }
    }

    void AfterChat()
    {
        ShowPassLabel();

        NGUITools.SetActive(chatPanel, false);
        NGUITools.SetActive(npcBall, false);
    }

    public void ClickNextLevel()
    {
        SoundController.Instance.PlayEffect(SoundsType.Button);
        // Plays the button sound first, then broadcasts Messenger_OpenTransitionUI through
        // NextLevel.
        NextLevel();
    }
}
