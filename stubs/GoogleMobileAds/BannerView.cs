// Stand-in for the mobile ads SDK's banner view: it hands each call on to a banner client that prints it.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		private IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new BannerClient();
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}

		public void Show()
		{
			client.ShowBannerView();
		}

		public void Hide()
		{
			client.HideBannerView();
		}
	}
}
