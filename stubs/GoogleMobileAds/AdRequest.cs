// Stand-in for the mobile ads SDK's ad request and its builder.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
