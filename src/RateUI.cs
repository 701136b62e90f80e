/*
 * Rating popup. Init grows the background from half size to the window-fit scale and pauses the
 * game with timeScale 0. Hide restores timeScale, shrinks and fades the background, and calls the
 * base Hide 0.35 s later. While the hide tween runs, both buttons ignore clicks. Each button
 * broadcasts Messenger_HideQueue and Messenger_ClickRateBtn; only the rate button also calls
 * Platform.Rating.
 */
using UnityEngine;

public class RateUI : UIFrame.BaseUI
{
    public AnimationCurve showAnimaCurve;

    public AnimationCurve hideAnimaCurve;

    public GameObject rateBg;

    TweenScale ts;

    bool isPlayHideTween = false;

    TweenAlpha ta;

    public FitScale_Windows fitScale_Windows;

    public override void Init()
    {
        isPlayHideTween = false;
        base.Init();

        ts = UITweener.Begin<TweenScale>(rateBg, 0.25f);

        ts.animationCurve = showAnimaCurve;

        ts.from = Vector3.one * 0.5f;
        ts.to = Vector3.one * fitScale_Windows.GetRatio();

        Time.timeScale = 0;
    }

    public override void Hide()
    {
        isPlayHideTween = true;
        ts = UITweener.Begin<TweenScale>(rateBg, 0.35f);
        ts.animationCurve = hideAnimaCurve;

        ts.from = Vector3.one * fitScale_Windows.GetRatio();
        ts.to = Vector3.zero;

        // The fade starts after 0.05 s and lasts 0.2 s, so it ends before the 0.35 s scale-down.
        ta = UITweener.Begin<TweenAlpha>(rateBg, 0.2f, 0.05f);

        ta.method = UITweener.Method.Linear;
        ta.from = 1;
        ta.to = 0;

        Time.timeScale = 1;
        // Invoke counts scaled time, so it only fires because timeScale was set back to 1 just
        // above.
        Invoke("HideMethod", 0.35f);
    }

    void HideMethod()
    {
        isPlayHideTween = false;
        // Rewinding puts alpha back at 1 for the next opening.
        ta.ResetToBeginning();
        ta.enabled = false;
        base.Hide();
    }

    public void ClickRateBtn()
    {
        if(isPlayHideTween){
            return;
        }

        SoundController.Instance.PlayEffect(SoundsType.Button);
        Messenger.Broadcast("Messenger_HideQueue");
        Platform.Rating();

        Messenger.Broadcast("Messenger_ClickRateBtn");
        FlurryManager.RecordFlurry(FlurryManager.Event_UI.Button_Clicks, "Rate_Sure");
    }

    public void ClickCloseBtn()
    {
        if (isPlayHideTween) 
        {
                return;
        }

        SoundController.Instance.PlayEffect(SoundsType.Button);
        Messenger.Broadcast("Messenger_HideQueue");
        Messenger.Broadcast("Messenger_ClickRateBtn");
        FlurryManager.RecordFlurry(FlurryManager.Event_UI.Button_Clicks, "Rate_Close");
    }
}
