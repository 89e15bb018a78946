/*
 * Holds one interstitial and one smart banner anchored at the top, both created in Start from the
 * ad unit id fields. Loading and showing are separate calls: RequestBanner or RequestInterstitial
 * must run before the matching show, and Start must run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GoogleAdMobTest : MonoBehaviour
{

    private InterstitialAd interstitial;
    private BannerView bannerView;

    private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID";

    void Start()
    {
        //Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);

    }


    public void RequestBanner()
    {
        Debug.Log("Requesting Banner");

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void ShowBanner()
    {
        Debug.Log("Showing Banner");
        bannerView.Show();
    }

    public void ShowAd()
    {
        Debug.Log("Showing Inter");
        // A show request made before loading finishes is dropped, not queued.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestInterstitial()
    {
        Debug.Log("Requesting Inter");
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    void Update()
    {
    }

    // The native banner and interstitial outlive the scene unless they are destroyed with it.
    void OnDestroy()
    {
        bannerView.Destroy();
        interstitial.Destroy();
    }
}
