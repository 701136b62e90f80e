/*
 * Shows banner and interstitial ads through Platform and logs each attempt with FlurryManager.
 * Banner readiness is polled every half second until the platform reports it ready or the banner
 * is hidden. Interstitials need a 30-second gap or two skipped requests, with an extra hold on the
 * very first launch. The timestamps and the counter persist in this instance between calls.
 */
using UnityEngine;

public class AdsController : MSingleton<AdsController>
{
    //广告插屏间隔
    private const float IntervalBannerTime = 180;
    private const float IntervalFullScreenTime = 30;

    private const string Ads_IsFirstEnterGame = "Ads_IsFirstEnterGame";

    //上一次显示banner时间
    private float lastShowBannerTime;
    //上一次插屏界面时间
    private float lastShowFeatureViewTime;
    //重来次数
    private int restartTimes;

    //是否是第一次进入游戏 为了放置新手游戏第一轮不出大图
    private bool isFirstEnterGame;

    private bool isBannerReady;
    private bool isCheckBannerNow;
    private bool isShowInterstitial;

    public bool IsShowInterstitial
    {
        get
        {
            return isShowInterstitial;
        }
    }

    void Awake()
    {
        base.Awake();
        lastShowBannerTime = -1;
        lastShowFeatureViewTime = -1;
        // The key's presence, not its value, marks that the game has been launched before.
        isFirstEnterGame = !PlayerPrefs.HasKey(Ads_IsFirstEnterGame);
        if (isFirstEnterGame)
        {
            PlayerPrefs.SetInt(Ads_IsFirstEnterGame,0);
        }
    }

    private void Start()
    {

    }

    public void ShowBanner()
    {
        Platform.ShowAdsBanner();
        // Polling starts at once and stops in CheckBannerReady or HideBanner; a second ShowBanner
        // call before then adds another repeating invoke.
        InvokeRepeating("CheckBannerReady", 0, 0.5f);
        isCheckBannerNow = true;
        FlurryManager.RecordFlurry(
            FlurryManager.Event_Ads.Ads_Banner,
            "All");
    }

    public void HideBanner()
    {
        Platform.HideAdsBanner();
        isCheckBannerNow = false;
        CancelInvoke("CheckBannerReady");
    }

    private void CheckBannerReady()
    {
        if (isCheckBannerNow)
        {
            if (Platform.IsBannerAdsReady())
            {
                isCheckBannerNow = false;
                CancelInvoke("CheckBannerReady");
                FlurryManager.RecordFlurry(
                FlurryManager.Event_Ads.Ads_Banner,
                "Ready");
            }
        }
    }

    public void ShowFullScreenAd()
    {
        isShowInterstitial = false;
        // On first launch lastShowFeatureViewTime is -1, so the gap is Time.time + 1. A request at
        // 10 s gives 11 < 30 and returns without counting a restart, so the hold lasts until a
        // request arrives at 29 s or later.
        if (isFirstEnterGame && Time.time - lastShowFeatureViewTime < IntervalFullScreenTime)
        {
            return;
        }
        if (isFirstEnterGame)
        {
            isFirstEnterGame = false;
        }
        Debug.Log(Time.time - lastShowFeatureViewTime + " /" + IntervalFullScreenTime);
        Debug.Log(restartTimes + " /2");
        // On later launches a request at 10 s sets restartTimes to 1, the next sets it to 2, and
        // the third shows an ad.
        if (Time.time - lastShowFeatureViewTime >= IntervalFullScreenTime || restartTimes >= 2)
        {
            FlurryManager.RecordFlurry(FlurryManager.Event_Ads.Ads_Interstitial, "All");
            if (Platform.IsInterstitialAdReady())
            {
                FlurryManager.RecordFlurry(FlurryManager.Event_Ads.Ads_Interstitial, "Ready");
            }
            else if (!Platform.CheckNetworkAccess())
            {
                FlurryManager.RecordFlurry(FlurryManager.Event_Ads.Ads_Interstitial, "NoNetwork");
            }
            // The interval and counter reset only when an ad is ready, so a failed show leaves the
            // next request eligible again.
            if (Platform.IsInterstitialAdReady())
            {
                lastShowFeatureViewTime = Time.time;
                restartTimes = 0;
                isShowInterstitial = true;
            }
            Platform.ShowAdsInterstitial();
        }
        else
        {
            restartTimes++;
        }
    }

    public void ResetFullScreenAd()
    {
    }
}
