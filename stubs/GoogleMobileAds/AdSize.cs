// Stand-in for GoogleMobileAds.Api.AdSize and AdPosition (Google Mobile Ads Unity plugin): the banner size and where it sits.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		readonly int width;
		readonly int height;

		AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return width + "x" + height;
		}
	}

	public enum AdPosition
	{
		Top,
	}
}
