// Stand-in for the mobile ads SDK's banner sizes.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize(0, 0, "SmartBanner");

		public int Width { get; private set; }
		public int Height { get; private set; }
		private string name;

		public AdSize(int width, int height) : this(width, height, width + "x" + height)
		{
		}

		private AdSize(int width, int height, string name)
		{
			Width = width;
			Height = height;
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
