// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Loads when the device is online, else fails to load, on a later frame than the call. Shows
	/// once: after Show it is no longer loaded.
	/// </summary>
	public class InterstitialAd
	{
		private bool _loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				Debug.Log("[ads] interstitial loading");
				AdsStandInRunner.Later(() =>
				{
					_loaded = true;
					if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
				});
			}
			else
			{
				Debug.Log("[ads] interstitial failed to load (offline)");
				AdsStandInRunner.Later(() =>
				{
					if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				});
			}
		}

		public bool IsLoaded()
		{
			return _loaded;
		}

		public void Show()
		{
			Debug.Log("[ads] interstitial shown");
			_loaded = false;
			AdsStandInRunner.Later(() =>
			{
				if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
			});
		}

		/// <summary>The stand-in holds no native ad, so there is nothing to free.</summary>
		public void Destroy()
		{
		}
	}
}
