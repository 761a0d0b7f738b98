namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Internal. The banner lifecycle is create, load, show or hide, then destroy.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view.
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Displays the ad.
        void ShowBannerView();

        // Hides the ad.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
