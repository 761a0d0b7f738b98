// Stand-in for the mobile ads SDK's native banner client: records the banner's state and prints each call.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		public string AdUnitId;
		public AdSize Size;
		public AdPosition Position;
		public int LoadCount;
		public bool Shown;
		public bool Destroyed;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = adSize;
			Position = position;
			Stubs.Engine.Print("[ads] banner created: " + adUnitId + " " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			LoadCount++;
			Stubs.Engine.Print("[ads] banner ad requested");
		}

		public void ShowBannerView()
		{
			Shown = true;
			Stubs.Engine.Print("[ads] banner shown");
		}

		public void HideBannerView()
		{
			Shown = false;
			Stubs.Engine.Print("[ads] banner hidden");
		}

		public void DestroyBannerView()
		{
			Shown = false;
			Destroyed = true;
			Stubs.Engine.Print("[ads] banner destroyed");
		}
	}
}
