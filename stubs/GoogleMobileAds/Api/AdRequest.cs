// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Carries nothing; the stand-in only needs a request to exist.
	/// </summary>
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
