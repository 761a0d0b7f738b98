using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The ad banner at the bottom of the screen. The first instance becomes the shared one, is kept
/// across scene loads and requests the banner, hidden until makeVisible. Visible says whether it
/// is shown.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static GoogleMobileAdsDemoScript SharedInstance;
	public string adUnitId = "unused";
	public bool Visible;
	private BannerView bannerView;

	void Awake()
	{
		if (SharedInstance != null && SharedInstance != this)
		{
			Destroy(this);
			return;
		}
		SharedInstance = this;
		DontDestroyOnLoad(this.gameObject);
		RequestBanner();
	}

	void RequestBanner()
	{
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		bannerView.Hide();
		Visible = false;
	}

	public void makeVisible()
	{
		if (bannerView == null)
		{
			RequestBanner();
		}
		bannerView.Show();
		Visible = true;
	}

	public void makeDisable()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
		Visible = false;
	}
}
