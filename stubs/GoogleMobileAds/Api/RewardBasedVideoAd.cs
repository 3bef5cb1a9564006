// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Loads when the device is online, else fails to load. Show plays started, rewarded and
	/// closed, one per frame. Every event comes on a later frame than the call.
	/// </summary>
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

		private bool _loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		private RewardBasedVideoAd() { }

		public static RewardBasedVideoAd Instance
		{
			get { return _instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				Debug.Log("[ads] rewarded video loading");
				AdsStandInRunner.Later(() =>
				{
					_loaded = true;
					if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
				});
			}
			else
			{
				Debug.Log("[ads] rewarded video failed to load (offline)");
				AdsStandInRunner.Later(() =>
				{
					_loaded = false;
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
			Debug.Log("[ads] rewarded video shown");
			AdsStandInRunner.Later(() =>
			{
				_loaded = false;
				if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
				AdsStandInRunner.Later(() =>
				{
					if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
					AdsStandInRunner.Later(() =>
					{
						if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
					});
				});
			});
		}
	}
}
