/*
 * Full-screen transition between levels. Init puts two background panels at their start and slides
 * them in, then requests an interstitial ad once the slide's duration has passed. If an ad is
 * showing, a blinking loading indicator runs until Messenger_CloseInterstitialAd arrives. Without
 * an ad, or 0.1 s after it closes, the panels slide back out and Messenger_StartGame is broadcast
 * after that slide.
 */
using UnityEngine;

public class TransitionUI : UIFrame.BaseUI
{
    [SerializeField]
    TweenPosition bg01Tween;
    [SerializeField]
    TweenPosition bg02Tween;

    [SerializeField]
    GameObject loading;

    [SerializeField]
    UISprite[] loadingElements;

    [SerializeField]
    Color loadSingleColor;

    [SerializeField]
    Color loadOtherColor;

    bool isShowLoading;

    int currBlinkIndex;

    public override void Init()
    {
        base.Init();

        isShowLoading = false;
       
        NGUITools.SetActive(loading, false);
        bg01Tween.enabled = false;
        bg02Tween.enabled = false;

        // Tweens are disabled and placed at their start before PlayForward, so each showing slides
        // in from the same place.
        bg01Tween.transform.position = bg01Tween.from;
        bg02Tween.transform.position = bg02Tween.from;

        ShowAppearAnima();
        Invoke("CheckAndShowInterstitialAd",bg01Tween.duration);
    }

    public override void Hide()
    {
        base.Hide();
    }

    void ShowAppearAnima()
    {
        bg01Tween.PlayForward();
        bg02Tween.PlayForward();
    }

    void ShowDisAppearAnima()
    {
        bg01Tween.PlayReverse();
        bg02Tween.PlayReverse();

        // Stops the repeating Blink started by ShowWaitingUI.
        CancelInvoke("Blink");
        NGUITools.SetActive(loading, false);

        Invoke("StartGame", bg01Tween.duration);
    }

    void ShowWaitingUI()
    {
        NGUITools.SetActive(loading, true);

        isShowLoading = true;

        for (int i = 0; i <  loadingElements.Length; i++)
        {
            loadingElements[i].color = loadOtherColor;
        }

        currBlinkIndex = 0;

        InvokeRepeating("Blink", 0, 0.15f);
    }

    void Blink()
    {
        // Indices 0 to 7 are used, so loadingElements needs at least eight sprites. The previous
        // element is dimmed and the current one lit; e.g. index 0 lights element 0 and dims
        // element 7, then moves on to 1.
        int lastIndex = currBlinkIndex - 1 < 0 ? 7 : currBlinkIndex - 1;

        loadingElements[lastIndex].color = loadOtherColor;
        loadingElements[currBlinkIndex].color  =loadSingleColor;
        currBlinkIndex = currBlinkIndex + 1 > 7 ? 0 : currBlinkIndex + 1;
    }

    void CheckAndShowInterstitialAd()
    {
        AdsController.Instance.ShowFullScreenAd();

        if (AdsController.Instance.IsShowInterstitial)
        {
            ShowWaitingUI();
            // OnInterstitialAdClosed removes this listener, so each ad close triggers one
            // slide-out.
            Messenger.AddListener("Messenger_CloseInterstitialAd", OnInterstitialAdClosed);
        }
        else
        {
            ShowDisAppearAnima();
        }
    }

    void OnInterstitialAdClosed()
    {
        Messenger.RemoveListener("Messenger_CloseInterstitialAd", OnInterstitialAdClosed);
        Invoke("ShowDisAppearAnima", 0.1f);
    }

    void StartGame()
    {
        Messenger.Broadcast("Messenger_StartGame");
    }
}
