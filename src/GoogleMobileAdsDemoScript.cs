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
		bannerView = new BannerView("unused", AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		bannerView.Hide();
		Visible = false;
	}

	public void makeVisible()
	{
		bannerView.Show();
		Visible = true;
	}

	public void makeDisable()
	{
		bannerView.Hide();
		Visible = false;
	}
}
