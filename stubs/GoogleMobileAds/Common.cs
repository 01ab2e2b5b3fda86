// Stand-in for the GoogleMobileAds.Common namespace (Google Mobile Ads Unity plugin): src only names it in a using line.
namespace GoogleMobileAds.Common
{
	static class NamespacePlaceholder
	{
	}
}
