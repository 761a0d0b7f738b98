// Stand-in for the mobile ads SDK's banner sizes.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

		private string name;

		private AdSize(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
