/*
 * Turns gameplay and ad events raised through EventManager into Firebase Analytics counter events,
 * each logged with the value parameter set to 1. Start checks Firebase dependencies, repairing
 * them asynchronously when they are not available, and then subscribes every handler. The handlers
 * read live state from the GameStateManager and RespawnController singletons to choose an event
 * name. That means each event reflects the level, mode or pattern at the moment it fires. One
 * flag, toggled by EnableAnalytics, gates every log call. Subscriptions are made right away and do
 * not wait for the asynchronous dependency repair to finish.
 */
using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// EnableAnalytics is the only public member; everything else reacts to EventManager events wired
/// up in Start.
/// </summary>
public class FirebaseManager : MonoBehaviourSingleton<FirebaseManager> {
	/// <summary>
	/// AdClickedEvent logs the Started names when an ad is requested. The Watched names are logged
	/// from the saved, boosted and ad-gift events.
	/// </summary>
	private const string AD_SAVE_START="AD_Save_Started";
	private const string AD_SAVE_FINISHED="AD_Save_Watched";
	private const string AD_BOOST_START="AD_Boost_Started";
	private const string AD_BOOST_FINISHED="AD_Boost_Watched";
	private const string AD_REWARD_START="AD_Reward_Started";
	private const string AD_REWARD_FINISHED="AD_Reward_Watched";
	private const string AD_DIAMOND_BOOST="AD_DiamondBoost";
	private const string GAME_CHALLENGE_STARTED="Challenge_Started";
	private const string GAME_CHALLENGE_FINISHED="Challenge_Finished";
	private const string GAME_ENDLESS_DEATH="Endless_Death";
	private const string GAME_ENDLESS_DEATH_PATTERN="Endless_Death_Pattern";
	/// <summary>
	/// The per-mode Start and Finished handlers build their names inline with a level suffix rather
	/// than using these constants.
	/// </summary>
	private const string GAME_TUTORIAL_START="Tutorial_Start";
	private const string GAME_TUTORIAL_FINISHED="Tutorial_Finished";
	private const string GAME_PRACTICE_START="Practice_Start";
	private const string GAME_PRACTICE_FINISHED="Practice_Finished";
	private const string GAME_AVOIDRED_START="AvoidRed_Started";
	private const string GAME_AVOIDRED_FINISHED="AvoidRed_Finished";
	private const string GAME_STAYWHITE_START="StayWhite_Started";
	private const string GAME_STAYWHITE_FINISHED="StayWhite_Finished";
	private const string GAME_FOLLOWGREEN_START="FollowGreen_Started";
	private const string GAME_FOLLOWGREEN_FINISHED="FollowGreen_Finished";
	private const string MUERTE_TITLE_DESTROYED="Muerte_Title_Destroyed";
	/// <summary>
	/// Written both in Start and inside the dependency-repair continuation.
	/// </summary>
	private	Firebase.DependencyStatus dependencyStatus;
	/// <summary>
	/// Starts as true, so events are logged until EnableAnalytics(false) is called.
	/// </summary>
	private bool _isAnalyticsEnabled=true;



	// Use this for initialization
	private void Start () {



		// Synchronous check; when it already reports Available, initialization happens immediately
		// in the else branch.
		dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		if (dependencyStatus != Firebase.DependencyStatus.Available) {

		// The status is checked again after the repair, because FixDependenciesAsync finishing
		// does not by itself mean every dependency became available.
		Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
			dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
			if (dependencyStatus == Firebase.DependencyStatus.Available) {
					InitializeFirebase();
			} else {
				// Only an error is logged here; the handlers below are still subscribed and still
				// call FirebaseAnalytics.
				Debug.LogError(
					      "Could not resolve all Firebase dependencies: " + dependencyStatus);
			}
		});

		} else {

			InitializeFirebase();

		}

		// Two handlers are attached to the same death event, so one endless-mode death produces
		// two log calls: the level name first, then the pattern name.
		EventManager.PlayerIsDeadEvent+=EventManager_PlayerIsDeadLevelEvent;
		EventManager.PlayerIsDeadEvent+=EventManager_PlayerIsDeadPatternEvent;
		EventManager.PlayerIsBoostedEvent+=EventManager_PlayerIsBoostedEvent;
		EventManager.PlayerIsSavedEvent+=EventManager_PlayerIsSavedEvent;
		EventManager.ShowGiftPanelEvent+=EventManager_ShowGiftPanelEvent;
		EventManager.TutorialStartedEvent+=EventManager_TutorialStartedEvent;
		EventManager.TutorialFinishedEvent+=EventManager_TutorialFinishedEvent;
		EventManager.PlayerWonChallengeEvent+=EventManager_PlayerWonChallengeEvent;
		EventManager.PlayerWonPracticeLevelEvent+=EventManager_PlayerWonPracticeLevelEvent;
		EventManager.PlayerWonAvoidRedLevelEvent+=EventManager_PlayerWonAvoidRedLevelEvent;
		EventManager.PlayerWonStayInWhiteLevelEvent+=EventManager_PlayerWonStayWhiteLevelEvent;
		EventManager.PlayerWonStayInGreenLevelEvent+=EventManager_PlayerWonFollowGreenLevelEvent;
		EventManager.ChallengeStartEvent+=EventManager_ChallengeStartEvent;
		EventManager.PracticeStartEvent+=EventManager_PracticeStartEvent;
		EventManager.AvoidRedStartEvent+=EventManager_AvoidRedStartEvent;
		EventManager.StayInWhiteStartEvent+=EventManager_StayWhiteStartEvent;
		EventManager.StayInGreenStartEvent+=EventManager_FollowGreenStartEvent;
		EventManager.AdClickedEvent+=EventManager_AdClickedEvent;
		EventManager.DiamondBoostEvent+=EventManager_DiamondBoostEvent;
		EventManager.MuerteDashTitleDestroyedEvent+=EventManager_MuerteDashTitleDestroyedEvent;
	}


//PRACTICE MODE

	private void EventManager_PracticeStartEvent () {

		if (_isAnalyticsEnabled) {

			// Only the level values 0, 10, 20 and 40 produce an event. For example, PracticeLvl 15
			// falls to the default case and logs nothing.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.PracticeLvl){
			case 0:
				FirebaseAnalytics.LogEvent("Practice_Start_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("Practice_Start_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("Practice_Start_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("Practice_Start_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}

		}

	}

	private void EventManager_PlayerWonPracticeLevelEvent () {

		if (_isAnalyticsEnabled) {

			// Uses the same four level buckets as the start handler, so Practice_Start_N and
			// Practice_Finished_N counts can be compared per bucket.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.PracticeLvl){
			case 0:
				FirebaseAnalytics.LogEvent("Practice_Finished_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("Practice_Finished_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("Practice_Finished_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("Practice_Finished_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}

		}

	}

//AVOID RED MODE

	private void EventManager_AvoidRedStartEvent () {

		if (_isAnalyticsEnabled) {

			// Same bucket scheme as practice mode, keyed on AvoidRedLvl.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.AvoidRedLvl){
			case 0:
				FirebaseAnalytics.LogEvent("AvoidRed_Started_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("AvoidRed_Started_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("AvoidRed_Started_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("AvoidRed_Started_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}

		}

	}

	private void EventManager_PlayerWonAvoidRedLevelEvent () {

		if (_isAnalyticsEnabled) {

			// Reads AvoidRedLvl at the moment the win event fires; any other level value is
			// ignored.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.AvoidRedLvl){
			case 0:
				FirebaseAnalytics.LogEvent("AvoidRed_Finished_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("AvoidRed_Finished_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("AvoidRed_Finished_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("AvoidRed_Finished_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}
			
		}

	}

//STAY WHITE MODE

	private void EventManager_StayWhiteStartEvent () {

		if (_isAnalyticsEnabled) {

			// Same 0/10/20/40 bucket scheme, keyed on StayInWhiteLvl.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.StayInWhiteLvl){
			case 0:
				FirebaseAnalytics.LogEvent("StayWhite_Started_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("StayWhite_Started_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("StayWhite_Started_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("StayWhite_Started_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}

		}

	}
	
	private void EventManager_PlayerWonStayWhiteLevelEvent () {

		if (_isAnalyticsEnabled) {

			// Finished counterpart of the StayWhite start handler; it uses the same buckets.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.StayInWhiteLvl){
			case 0:
				FirebaseAnalytics.LogEvent("StayWhite_Finished_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("StayWhite_Finished_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("StayWhite_Finished_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("StayWhite_Finished_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}
			
		}
		
	}

//FOLLOW GREEN MODE

	private void EventManager_FollowGreenStartEvent () {

		if (_isAnalyticsEnabled) {

			// The FollowGreen names are driven by StayInGreenLvl and by the StayInGreen events.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.StayInGreenLvl){
			case 0:
				FirebaseAnalytics.LogEvent("FollowGreen_Started_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("FollowGreen_Started_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("FollowGreen_Started_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("FollowGreen_Started_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}

		}

	}
	
	private void EventManager_PlayerWonFollowGreenLevelEvent () {

		if (_isAnalyticsEnabled) {

			// Finished counterpart keyed on StayInGreenLvl; levels outside the four buckets log
			// nothing.
			switch(MonoBehaviourSingleton<GameStateManager>.Instance.StayInGreenLvl){
			case 0:
				FirebaseAnalytics.LogEvent("FollowGreen_Finished_0", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 10:
				FirebaseAnalytics.LogEvent("FollowGreen_Finished_10", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 20:
				FirebaseAnalytics.LogEvent("FollowGreen_Finished_20", FirebaseAnalytics.ParameterValue, 1);
				break;
			case 40:
				FirebaseAnalytics.LogEvent("FollowGreen_Finished_40", FirebaseAnalytics.ParameterValue, 1);
				break;

			default:
				break;
			}
			
		}

	}

//CHALLLENGE MODE

	private void EventManager_PlayerWonChallengeEvent () {

		if (_isAnalyticsEnabled) {

			// Challenge events carry no level suffix, so every challenge win counts under one
			// name.
			FirebaseAnalytics.LogEvent(GAME_CHALLENGE_FINISHED, FirebaseAnalytics.ParameterValue, 1);

		}

	}



	private void EventManager_MuerteDashTitleDestroyedEvent () {

		if (_isAnalyticsEnabled) {

			// Logged once for each raised title-destroyed event.
			FirebaseAnalytics.LogEvent(MUERTE_TITLE_DESTROYED, FirebaseAnalytics.ParameterValue, 1);

		}
		
	}


	private void EventManager_ShowGiftPanelEvent (GIFT gift) {

		// Only an ad gift counts as a finished reward ad; other GIFT values are ignored even when
		// analytics is enabled.
		if ((gift==GIFT.ad)&&(_isAnalyticsEnabled))
			FirebaseAnalytics.LogEvent(AD_REWARD_FINISHED, FirebaseAnalytics.ParameterValue, 1);

	}

	private void EventManager_DiamondBoostEvent () {

		if (_isAnalyticsEnabled)
			FirebaseAnalytics.LogEvent(AD_DIAMOND_BOOST, FirebaseAnalytics.ParameterValue, 1);
	}

	private void EventManager_AdClickedEvent (AdRewardType rewardType) {

		if (_isAnalyticsEnabled) {

			// Maps the requested reward type to its Started event. Any AdRewardType other than
			// these three logs nothing.
			switch (rewardType){
				case AdRewardType.GETREWARD:
					FirebaseAnalytics.LogEvent(AD_REWARD_START, FirebaseAnalytics.ParameterValue, 1);
					break;
				case AdRewardType.BOOST:
					FirebaseAnalytics.LogEvent(AD_BOOST_START, FirebaseAnalytics.ParameterValue, 1);
					break;
				case AdRewardType.SAVEME:
					FirebaseAnalytics.LogEvent(AD_SAVE_START, FirebaseAnalytics.ParameterValue, 1);
					break;
				default:
					break;
					
			}
		}

	}


	private void EventManager_ChallengeStartEvent () {

		// Pairs with GAME_CHALLENGE_FINISHED from the challenge win handler.
		if (_isAnalyticsEnabled)
			FirebaseAnalytics.LogEvent(GAME_CHALLENGE_STARTED, FirebaseAnalytics.ParameterValue, 1);
	}


	private void EventManager_PlayerIsSavedEvent () {

		// Counts completed save-me ads, matching AD_SAVE_START logged when the ad was requested.
		if (_isAnalyticsEnabled)
			FirebaseAnalytics.LogEvent(AD_SAVE_FINISHED, FirebaseAnalytics.ParameterValue, 1);

	}



	private	void EventManager_PlayerIsBoostedEvent () {

		// Counts completed boost ads, matching AD_BOOST_START.
		if (_isAnalyticsEnabled)
			FirebaseAnalytics.LogEvent(AD_BOOST_FINISHED, FirebaseAnalytics.ParameterValue, 1);
	}

	private	void EventManager_PlayerIsDeadLevelEvent () {

		// This if has no braces, so it guards the whole analytics block below. Deaths in any mode
		// other than endless are not logged by this handler.
		if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode==PLAY_MODE.endless)
			if (_isAnalyticsEnabled){
			
				// Levels up to 50 get their own event. For example, Lvl 7 logs "Endless_Death_7",
				// while Lvl 51 and above all log the single name "Endless_Death_OVER50".
				if (MonoBehaviourSingleton<GameStateManager>.Instance.Lvl <= 50) {
					FirebaseAnalytics.LogEvent("Endless_Death_"+MonoBehaviourSingleton<GameStateManager>.Instance.Lvl, FirebaseAnalytics.ParameterValue, 1);
				} else {
					FirebaseAnalytics.LogEvent("Endless_Death_OVER50", FirebaseAnalytics.ParameterValue, 1);
				}


			}
	}

	private	void EventManager_PlayerIsDeadPatternEvent () {


		if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode==PLAY_MODE.endless){
			if (_isAnalyticsEnabled){
				// The pattern is appended through string concatenation, so the event name uses
				// whatever text CurrentPattern converts to. This name has no cap like the level
				// handler's OVER50 bucket.
				FirebaseAnalytics.LogEvent("Endless_Death_Pattern_"+MonoBehaviourSingleton<RespawnController>.Instance.CurrentPattern, FirebaseAnalytics.ParameterValue, 1);


			}
		}
	}

	void EventManager_TutorialStartedEvent ()  {

		if (_isAnalyticsEnabled)
			FirebaseAnalytics.LogEvent(GAME_TUTORIAL_START, FirebaseAnalytics.ParameterValue, 1);
	}

	void EventManager_TutorialFinishedEvent ()  {
		// The two Debug.Log calls show whether the handler ran and whether the enabled flag let
		// the event through.
		Debug.Log("Entering tutorial finished event");
		if (_isAnalyticsEnabled){
			Debug.Log("Sending tutorial finished event to firebase!");
			FirebaseAnalytics.LogEvent(GAME_TUTORIAL_FINISHED, FirebaseAnalytics.ParameterValue, 1);

		}
	}

//FIREBASE CODE

	private	void InitializeFirebase () {


		// Turns on collection inside Firebase itself. This is separate from _isAnalyticsEnabled,
		// which only decides whether this class calls LogEvent.
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
		// Sets the sign-up method user property to a fixed value on every initialization.
		FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod,"Google");

		
	}


	private	void AnalyticsExit (int lastLevel, int retries) {


	}

	/// <summary>
	/// Changes only the local flag; later handler calls check it. Firebase's own collection setting
	/// is not changed here.
	/// </summary>
	public void EnableAnalytics (bool bValue) {

		if (bValue){
			 _isAnalyticsEnabled=true;
		} else {
			_isAnalyticsEnabled=false;
		}

	}



	void	OnDestroy (){

	}
}
