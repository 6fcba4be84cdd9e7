// Stands in for the Google Mobile Ads helper script (an ad service, not rebuilt): it shows no ads and prints
// what it would do.
using UnityEngine;

public class BannerView
{
    public void Destroy() { Debug.Log("Ads: banner removed"); }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;
    public BannerView bannerView;

    void Awake()
    {
        instance = this;
        bannerView = new BannerView();
        Debug.Log("Ads: banner shown");
    }

    public void RequestInterstitial() { Debug.Log("Ads: interstitial requested"); }
    public void RequestRewardBasedVideo() { Debug.Log("Ads: rewarded video requested"); }
    public void ShowInterstitial() { Debug.Log("Ads: interstitial shown"); }
}
