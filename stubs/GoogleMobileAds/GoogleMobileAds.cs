// Stand-in for the Google Mobile Ads SDK for Unity (GoogleMobileAds.Api): no ad is fetched; an
// interstitial that shows prints so and is counted.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        /// <summary>How many interstitials have shown.</summary>
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            shown++;
            Console.WriteLine("Interstitial ad shows");
        }
    }
}
