// Stand-in for the mobile ads SDK's native banner client: prints each call.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		/// <summary>
		/// Only prints; unlike the SDK's platform clients, no native banner exists.
		/// </summary>
		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Stubs.Engine.Print("[ads] banner created: " + adUnitId + " " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Stubs.Engine.Print("[ads] banner ad requested");
		}

		public void ShowBannerView()
		{
			Stubs.Engine.Print("[ads] banner shown");
		}

		public void HideBannerView()
		{
			Stubs.Engine.Print("[ads] banner hidden");
		}

		public void DestroyBannerView()
		{
			Stubs.Engine.Print("[ads] banner destroyed");
		}
	}
}
