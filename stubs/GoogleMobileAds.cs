// Stand-in for the mobile ads plugin (GoogleMobileAds.Api), with no network: LoadAd makes the ad
// loaded, Destroy unloads it, and Show prints which ad it shows, or that none is loaded.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top }

    public class InterstitialAd
    {
        readonly string kind, adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) : this("interstitial", adUnitId) { }

        protected InterstitialAd(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;
        public void Show() => Debug.Log(loaded ? "Ad shown: " + kind + " " + adUnitId : "Ad not shown: no " + kind + " is loaded");
    }

    public class BannerView : InterstitialAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner", adUnitId) { }
    }
}
