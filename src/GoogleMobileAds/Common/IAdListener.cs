namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Internal, so only this assembly can use it. Each method reports one ad lifecycle event to
    /// the listener.
    /// </summary>
    internal interface IAdListener
    {
        // Called when an ad is successfully received and displayed.
        void FireAdLoaded();

        // Called when a loadAd fails.
        void FireAdFailedToLoad(string message);

        // Called when an ad opens an overlay that covers the screen.
        void FireAdOpened();

        // Called when a user returned back from an activity spawned by
        // using an ad e.g. playstore.
        void FireAdClosing();

        // Called when an activity overlaying the application closes,
        // revealing the application.
        void FireAdClosed();

        // Called when an ad leaves the application e.g. to go to the Google Play Store.
        void FireAdLeftApplication();
    }
}
