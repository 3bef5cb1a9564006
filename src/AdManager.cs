using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdManager : MonoBehaviourSingleton<AdManager>
{
	private BannerView _bannerView;
	private InterstitialAd _interstitial;
	private RewardBasedVideoAd _rewardBasedVideo;

	private bool _adRewardedLoading = false;
	private bool _adRewardedLoaded = false;
	private bool _adRewardedBeingWatched = false;
	private bool _adRewardedFailed = false;
	private bool _adRewardedComplete = false;

	private bool _adBannerLoaded = false;
	private bool _adBannerLoading = false;
	private bool _adBannerHidden = true;

	private bool _adInterstitialLoading = false;
	private bool _adInterstitialLoaded = false;

	private short _retriesVideoAd = 0;
	private const short MAX_RETRIES = 3;

	private bool _bNoAds = false;
	private bool _bannerAdsActivated = false;
	private bool _videoAdsActivated = false;
	private bool _interstitialAdsActivated = false;
	private bool _queueInterstitialAd = false;

	#if UNITY_ANDROID
	private const string ID_VIDEO_AD = "YOUR_VIDEO_AD_UNIT_ID";
	private const string ID_BANNER_AD = "YOUR_BANNER_AD_UNIT_ID";
	private const string ID_INTERSTITIAL_AD = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	#endif
	#if UNITY_IOS
	private const string ID_VIDEO_AD = "Add Video ID here";
	private const string ID_BANNER_AD = "Add Banner ID here";
	private const string ID_INTERSTITIAL_AD = "Add Interstitial ID here";
	#endif

	private AdRewardType _rewardType;

	private int _interstitialAdCounter = 0;

	public short RetriesVideoAd
	{
		get { return _retriesVideoAd; }
	}

	public bool IsInterstitialQueued
	{
		get { return _queueInterstitialAd; }
	}

	public AdRewardType RewardType
	{
		get { return _rewardType; }
	}

	void Start()
	{
		ActivateIncrementalAdType();

		EventManager.EndlessReadyToStartEvent += ReadyToStartEvent;
		EventManager.ChallengeReadyToStartEvent += ReadyToStartEvent;
		EventManager.PracticeReadyToStartEvent += ReadyToStartEvent;
		EventManager.AvoidRedReadyToStartEvent += ReadyToStartEvent;
		EventManager.StayInWhiteReadyToStartEvent += ReadyToStartEvent;
		EventManager.StayInGreenReadyToStartEvent += ReadyToStartEvent;

		EventManager.PurchaseWasCompletedEvent += EventManager_PurchaseWasCompletedEvent;
		EventManager.DataWasInitializedEvent += EventManager_DataWasInitializedEvent;
		EventManager.WhileAfterPlayersDeadEvent += ShowBannerAdvert;
    }

	private void EventManager_DataWasInitializedEvent()
	{
        if (DataController.Instance.GetHaveNoAds())
        {
            DisableAds();
        }
	}

	private void EventManager_PurchaseWasCompletedEvent()
	{
		DisableAds();
	}

	// Initial initialize for Video Ad
	private void InitializeVideoAd()
	{
		_rewardBasedVideo = RewardBasedVideoAd.Instance;
		_rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		_rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		_rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		_rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		_rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	public void ResetVideoAdRetries()
	{
		_retriesVideoAd = 0;
		if (!_adRewardedLoading && !_adRewardedBeingWatched && !_adRewardedLoaded)
		{
			RequestVideoAd();
		}
	}

	public bool IsBannerLoaded()
	{
		return _adBannerLoaded;
	}

	// Banner ad request
	public void RequestBannerAd()
	{
		if (!_bNoAds && _bannerAdsActivated)
		{
			if (_adBannerHidden && !_adBannerLoading && !_adBannerLoaded)
			{
				if (_bannerView != null)
				{
					_bannerView.OnAdLoaded -= HandleBannerLoaded;
					_bannerView.OnAdFailedToLoad -= HandleBannerFailedToLoad;
					_bannerView.Destroy();
					_bannerView = null;
				}

				_bannerView = new BannerView(ID_BANNER_AD, AdSize.Banner, AdPosition.Bottom);
				_bannerView.OnAdLoaded += HandleBannerLoaded;
				_bannerView.OnAdFailedToLoad += HandleBannerFailedToLoad;

				_bannerView.LoadAd(createAdRequest());
				_bannerView.Hide();
				_adBannerHidden = true;
				_adBannerLoading = true;
			}
		}
	}

	// Interstitial ad request
	public void RequestInterstitialAd()
	{
		if (DataController.Instance.GetInterstitialAdsEnabled() && !_bNoAds && _interstitialAdsActivated)
		{
			if (!_adInterstitialLoaded && !_adInterstitialLoading)
			{
				if (_interstitial != null)
					_interstitial.Destroy();
				_interstitial = new InterstitialAd(ID_INTERSTITIAL_AD);
				_interstitial.OnAdLoaded += HandleInterstitialAdLoaded;
				_interstitial.OnAdFailedToLoad += HandleInterstitialAdFailedToLoad;
				_interstitial.OnAdClosed += HandleInterstitialAdClosed;

				_interstitial.LoadAd(createAdRequest());
				_adInterstitialLoading = true;
			}
		}
	}

	// Video ad request
	public bool RequestVideoAd()
	{
		if (_videoAdsActivated)
		{
			if (CheckNetworkConnection() && _retriesVideoAd <= MAX_RETRIES)
			{
				_rewardBasedVideo.LoadAd(createAdRequest(), ID_VIDEO_AD);
				_adRewardedLoading = true;
				return true;
			}
			else
			{
				_retriesVideoAd++;
				return false;
			}
		}
		else
		{
			++_retriesVideoAd;
			return false;
		}
	}

	public void ShowBannerAdvert()
	{
		if (_bannerView != null && !_bNoAds && _adBannerLoaded)
		{
			_bannerView.Show();
			_adBannerHidden = false;
		}
		else
		{
			RequestBannerAd();
		}
	}

	public bool ShowInterstitialAd()
	{
		if (_interstitial != null)
		{
			if (_interstitial.IsLoaded() && !_bNoAds)
			{
				_interstitial.Show();
				return true;
			}
			else
			{
				if (!_adInterstitialLoading)
				{
					if (!_bNoAds)
					{
						RequestInterstitialAd();
					}
				}
				return false;
			}
		}
		else
		{
			RequestInterstitialAd();
			return false;
		}
	}

	public bool ShowVideoAdvert(AdRewardType typeOfReward)
	{
		_rewardType = typeOfReward;

		if (_adRewardedLoaded)
		{
			_adRewardedBeingWatched = true;
			_adRewardedFailed = false;
			_rewardBasedVideo.Show();
			return true;
		}
		else
		{
			if (!_adRewardedLoading)
			{
				RequestVideoAd();
			}
			return false;
		}
	}

	public void QueueInterstitialAd(bool bValue)
	{
		_queueInterstitialAd = bValue;
	}

	private void HideBannerAds()
	{
		if (_bannerView != null)
		{
			_bannerView.Hide();
			_adBannerHidden = true;
		}
	}

	//Event that listens for the ready-to-start delegates
	public void ReadyToStartEvent()
	{
		//this will hide the banner when ready to start and restart the game.
		//this will prevent the banner from covering the start button when clicked.
		if (_bannerView != null)
		{
			_bannerView.Hide();
			_adBannerHidden = true;
		}
		
		if (_interstitialAdCounter >= 4)
		{
			if (ShowInterstitialAd())
			{
				_interstitialAdCounter = 0;
			}
		}
		else
		{
			if (DataController.Instance.GetInterstitialAdsEnabled())
				++_interstitialAdCounter;
		}
			
	}

	public void ReadyToStartEvent(int unused)
	{
		ReadyToStartEvent();
	}

	public bool IsInterstitialAdLoaded()
	{
		return _adInterstitialLoaded;
	}

	public bool IsRewardVideoLoaded()
	{
		return _adRewardedLoaded;
	}

	public bool IsRewardVideoLoading()
	{
		return _adRewardedLoading;
	}

	public void SetAdFailed(bool bValue)
	{
		_adRewardedFailed = bValue;
	}

	public bool GetAdFailed()
	{
		return _adRewardedFailed;
	}

	public void DisableAds()
	{
		_bNoAds = true;
		HideBannerAds();
	}

	//events from admob
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		if (_rewardBasedVideo.IsLoaded()) 
		{
			_adRewardedLoaded = true;
		}
		else
		{
			_adRewardedLoaded = false;
		}

		_adRewardedLoading = false;
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		_adRewardedLoading = false;
		_adRewardedLoaded = false;
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		_adRewardedFailed = false;
		_adRewardedComplete = false;
		_adRewardedLoaded = false;
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		_adRewardedLoaded = false;
		_adRewardedBeingWatched = false;

		//if pressed the back button (close) on the adverts
		if (!_adRewardedComplete)
		{
			_adRewardedFailed = true;
			UI.Instance.AdWatchedFailed();
		}

		//after closing this request again for the next one 
		RequestVideoAd();
		//loading panel will be shutoff here
		UI.Instance.DisableLoadingPanel();
	}

	public bool IsRewardVideoCompleted()
	{
		return _adRewardedComplete;
	}

	public bool IsRewardVideoBeingWatched()
	{
		return _adRewardedBeingWatched;
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (!_adRewardedFailed)
		{
			_adRewardedComplete = true;
			switch (_rewardType)
			{
				case AdRewardType.GETREWARD:
					EventManager.Instance.AdRewardGranted(AdRewardType.GETREWARD);
					break;
				case AdRewardType.BOOST:
					EventManager.Instance.AdRewardGranted(AdRewardType.BOOST);
					break;
				case AdRewardType.SAVEME:
					EventManager.Instance.AdRewardGranted(AdRewardType.SAVEME);
					break;
			}
		}

		_rewardType = AdRewardType.NULL;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}

	public void HandleBannerLoaded(object sender, EventArgs args)
	{
		_adBannerLoaded = true;
		_adBannerLoading = false;

		if (!UI.Instance.CheckCurrentPanel())   //dont trigger to show banner ads if on a panel
		{
			ShowBannerAdvert();
		}
	}

	public void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		_adBannerLoading = false;
		_adBannerLoaded = false;
	}

	public void HandleInterstitialAdLoaded(object sender, EventArgs args)
	{
		_adInterstitialLoaded = true;
		_adInterstitialLoading = false;
	}

	public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		_adInterstitialLoaded = false;
		_adInterstitialLoading = false;
	}

	public void HandleInterstitialAdClosed(object sender, EventArgs args)
	{
		_adInterstitialLoaded = false;
		_adInterstitialLoading = false;
	}

	IEnumerator AdvertEnterLoop()
	{
		bool finished = false;

		while (!finished)
		{
			yield return new WaitForSeconds(0.5f);   //passes the time of the animation
			finished = true;
		}

		RequestVideoAd();
	}

	public void ActivateIncrementalAdType()
	{
		if (!_videoAdsActivated)
		{
			_videoAdsActivated = true;

			InitializeVideoAd();
			RequestVideoAd();

			Invoke("ActivateIncrementalAdType", 5f);
		}
		else if (!_bannerAdsActivated && !_bNoAds)
		{
			_bannerAdsActivated = true;

			RequestBannerAd();

			Invoke("ActivateIncrementalAdType", 15f);
		}
		else if (!_interstitialAdsActivated && !_bNoAds)
		{
			_interstitialAdsActivated = true;

			RequestInterstitialAd();
		}
	}

	private bool CheckNetworkConnection()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
			|| 
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
