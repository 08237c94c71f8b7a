// Stand-in for the Google Mobile Ads plug-in: the ad service is not rebuilt. The city map only
// declares a banner field, so the banner is an empty class.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}
}
