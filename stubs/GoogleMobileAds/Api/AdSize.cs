// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();

		private AdSize() { }
	}
}
