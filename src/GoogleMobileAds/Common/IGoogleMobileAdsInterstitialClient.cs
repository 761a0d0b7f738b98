namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Internal. IsLoaded lets callers check before ShowInterstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Checks if the interstitial ad has loaded.
        bool IsLoaded();

        // Displays the interstitial ad.
        void ShowInterstitial();

        // Destorys the interstitial ad.
        void DestroyInterstitial();
    }
}
