// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Loads when the device is online, else fails to load, on a later frame than the call. Show
	/// prints; Hide does nothing that can be seen here.
	/// </summary>
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				Debug.Log("[ads] banner loading");
				AdsStandInRunner.Later(() =>
				{
					if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
				});
			}
			else
			{
				Debug.Log("[ads] banner failed to load (offline)");
				AdsStandInRunner.Later(() =>
				{
					if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				});
			}
		}

		public void Show()
		{
			Debug.Log("[ads] banner shown");
		}

		public void Hide()
		{
		}

		/// <summary>The stand-in holds no native view, so there is nothing to free.</summary>
		public void Destroy()
		{
		}
	}
}
