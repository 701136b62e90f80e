/*
 * Transition overlay driven as a plain component. Init first requests an interstitial ad. If one
 * shows, the overlay is activated with both panels at their start and waits for
 * Messenger_CloseInterstitialAd, then runs InitAnima 0.1 s later. InitAnima slides the panels in
 * and, after the slide duration, broadcasts Messenger_StartGame and slides them back out. The
 * object is deactivated once that reverse slide ends, so the game starts while the panels still
 * cover the screen.
 */
using UnityEngine;

public class TransitionUI1 : MonoBehaviour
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

    public void Init()
    {
        AdsController.Instance.ShowFullScreenAd();

        if(AdsController.Instance.IsShowInterstitial)
        {
            // The listener is added only on the ad path; OnInterstitialAdClosed removes it, so
            // each ad close runs InitAnima once.
            Messenger.AddListener("Messenger_CloseInterstitialAd",OnInterstitialAdClosed);
            NGUITools.SetActive(gameObject, true);

            isShowLoading = false;

            NGUITools.SetActive(loading, false);
            bg01Tween.enabled = false;
            bg02Tween.enabled = false;

            bg01Tween.transform.position = bg01Tween.from;
            bg02Tween.transform.position = bg02Tween.from;
        }
        else 
        {
            // With no ad showing, the slide runs at once.
            InitAnima();
        }
    }

    public void InitAnima()
    {
        NGUITools.SetActive(gameObject, true);

        isShowLoading = false;

        NGUITools.SetActive(loading, false);
        bg01Tween.enabled = false;
        bg02Tween.enabled = false;

        bg01Tween.transform.position = bg01Tween.from;
        bg02Tween.transform.position = bg02Tween.from;

        ShowAppearAnima();
        Invoke("DoBetweenTransitionUI",bg01Tween.duration);

    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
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

        CancelInvoke("Blink");
        NGUITools.SetActive(loading, false);

        // Hide deactivates the object after the reverse slide's duration.
        Invoke("Hide", bg01Tween.duration);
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
        int lastIndex = currBlinkIndex - 1 < 0 ? 7 : currBlinkIndex - 1;

        loadingElements[lastIndex].color = loadOtherColor;
        loadingElements[currBlinkIndex].color = loadSingleColor;
        currBlinkIndex = currBlinkIndex + 1 > 7 ? 0 : currBlinkIndex + 1;
    }
    

    void DoBetweenTransitionUI()
    {
        // Game start is broadcast first, then the panels slide out over it.
        StartGame();
        ShowDisAppearAnima();
    }

    void OnInterstitialAdClosed()
    {
        Messenger.RemoveListener("Messenger_CloseInterstitialAd", OnInterstitialAdClosed);
        Invoke("InitAnima", 0.1f);
    }

    void StartGame()
    {
        Messenger.Broadcast("Messenger_StartGame");
    }
}
