// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom
	}
}
