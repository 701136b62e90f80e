/*
 * Button handlers that each log a message and then ask Platform to show or hide a banner ad, show
 * an interstitial, or play a video ad.
 */
using UnityEngine;

public class TestUI : MonoBehaviour
{

    public void ShowBanner()
    {
        Debug.Log("show banner");
        Platform.ShowAdsBanner();
    }

    public void HideBanner()
    {
        Debug.Log("hide banner");
        Platform.HideAdsBanner();
    }

    public void ShowFullScreenAds()
    {
        Debug.Log("show full screen ads");
        Platform.ShowAdsInterstitial();
    }

    public void VideoADS()
    {
        Debug.Log("show video ads");
        Platform.ShowVideoAds();
    }
}
