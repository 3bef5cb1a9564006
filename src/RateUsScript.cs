/*
 * Decides when to ask the player for a store rating. Starting a mode adds to a persisted counter,
 * and when WhileAfterPlayersDeadEvent fires the counter is checked against a threshold; reaching
 * it enables interstitial ads, requests one, and shows a chain of confirmation panels if the
 * network is up and the player has not voted. Rating marks the player as voted, opens the store
 * page and removes this component; the other choice resets the counter and lowers the threshold.
 * At data initialization the saved counter is restored, or the component removes itself for
 * players who already voted.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsScript : MonoBehaviour
{
    #region Private Constants
    /// <summary>
    /// The counter stops growing once it reaches MAX; MIN is the lower threshold used after a
    /// dismissal or in sessions where interstitial ads are already enabled.
    /// </summary>
    private const int RATE_US_THRESHOLD_MAX = 40;
    private const int RATE_US_THRESHOLD_MIN = 25;
    #endregion

    #region Private Fields 

    /// <summary>
    /// Starts at 40 and drops to 25 after ResetRateUsCounter or when data init finds interstitial
    /// ads enabled.
    /// </summary>
    private int _rateUsThreshold = RATE_US_THRESHOLD_MAX;

    private int _rateUsCounter;

    [SerializeField] private Sprite NopeButtonGraphic;
    [SerializeField] private Sprite NopeButtonGraphicPressed;

    [SerializeField] private Sprite LaterButtonGraphic;
    [SerializeField] private Sprite LaterButtonGraphicPressed;

    #endregion

    #region Unity Methods
    /// <summary>
    /// The counter is not loaded here but in the DataWasInitializedEvent handler, which replaces
    /// whatever value it held before.
    /// </summary>
    void Start()
    {
        EventManager.DataWasInitializedEvent += EventManager_DataWasInitializedEvent;
        EventManager.EndlessStartEvent += EventManager_CounterUpDoubleEvent;
        EventManager.ChallengeStartEvent += EventManager_CounterUpEvent;
        EventManager.AvoidRedStartEvent += EventManager_CounterUpEvent;
        EventManager.StayInWhiteStartEvent += EventManager_CounterUpEvent;
        EventManager.StayInGreenStartEvent += EventManager_CounterUpEvent;
        EventManager.PracticeStartEvent += EventManager_CounterUpEvent;
        EventManager.WhileAfterPlayersDeadEvent += EventManager_WhileAfterPlayersDeadEvent;
    }
    #endregion
    #region EventManager Callbacks
    private void EventManager_WhileAfterPlayersDeadEvent()
    {
        CheckRateCounter();
    }

    private void EventManager_CounterUpEvent()
    {
        if (_rateUsCounter < RATE_US_THRESHOLD_MAX)
        {
            _rateUsCounter += 1;
            DataController.Instance.SetRateUsOverflowCounter(_rateUsCounter);
        }

    }

    /// <summary>
    /// Endless starts count double; from 39 this gives 41, so the counter can end up slightly above
    /// 40.
    /// </summary>
    private void EventManager_CounterUpDoubleEvent()
    {
        if (_rateUsCounter < RATE_US_THRESHOLD_MAX)
        {
            _rateUsCounter += 2;
            DataController.Instance.SetRateUsOverflowCounter(_rateUsCounter);
        }
    }

    #endregion

    #region Private Unity Methods

    /// <summary>
    /// Until the counter is reset, every later death at or above the threshold repeats this,
    /// including the ad request.
    /// </summary>
    private void CheckRateCounter()
    {
        if (_rateUsCounter >= _rateUsThreshold)
        {
            
            // Ads are enabled and requested even when ShowRateUs shows nothing because the network
            // is down or the player has voted.
            DataController.Instance.SetInterstitialAdsEnabled();
            ShowRateUs();
            AdManager.Instance.RequestInterstitialAd();
        }
    }

    private void ShowRateUs()
    {
        if (UI.Instance.CheckNetworkConnection() && !DataController.Instance.GetPlayerVotedInStore())
        {
            CustomPanelsController.Instance.Evt_ShowCustomRateUsConfirmationPanel("DO YOU <color='yellow'>LIKE</color>\nPLAYING <color='yellow'>MUERTE DASH </color>?", ShowRateUsSuccess, ShowRateUsFailure, NopeButtonGraphic, NopeButtonGraphicPressed);
        }

    }

    private void ShowRateUs(bool unused)
    {
        if (UI.Instance.CheckNetworkConnection())
        {
            CustomPanelsController.Instance.Evt_ShowCustomRateUsConfirmationPanel("DO YOU <color='yellow'>LIKE</color>\nPLAYING <color='yellow'>MUERTE DASH </color>?", ShowRateUsSuccess, ShowRateUsFailure, NopeButtonGraphic, NopeButtonGraphicPressed);
        }
    }

    /// <summary>
    /// Both follow-up panels offer the same two outcomes: open the store page or reset the counter.
    /// </summary>
    private void ShowRateUsSuccess()
    {
        CustomPanelsController.Instance.Evt_ShowCustomRateUsConfirmationPanel("COOL! CAN YOU <color='yellow'>HELP</color> US\nBY GIVING A <color='yellow'>GOOD RATING</color>?", OpenWebPage, ResetRateUsCounter, LaterButtonGraphic, LaterButtonGraphicPressed);
    }

    private void ShowRateUsFailure()
    {
        CustomPanelsController.Instance.Evt_ShowCustomRateUsConfirmationPanel("WOULD YOU LIKE TO\n<color='yellow'>LET US KNOW</color> WHY? :(", OpenWebPage, ResetRateUsCounter, LaterButtonGraphic, LaterButtonGraphicPressed);
    }

    /// <summary>
    /// Unsubscribes before destroying the component so the static events stop calling into it; the
    /// stored voted flag makes later sessions remove it at data init.
    /// </summary>
    private void OpenWebPage()
    {
        DisconnectScript();
        DataController.Instance.SetPlayerVotedInStore(true);

		Application.OpenURL ("market://details?id=example.MuerteDash");

        Destroy(this);
    }

    /// <summary>
    /// After a reset the next prompt needs 25 points, for example 25 ordinary starts or 13 endless
    /// starts giving 26.
    /// </summary>
    private void ResetRateUsCounter()
    {

        _rateUsCounter = 0;
        DataController.Instance.SetRateUsOverflowCounter(_rateUsCounter);

        _rateUsThreshold = RATE_US_THRESHOLD_MIN;
    }

    private void EventManager_DataWasInitializedEvent()
    {
        _rateUsCounter = DataController.Instance.GetRateUsOverflowCounter();

        if (DataController.Instance.GetPlayerVotedInStore())
        {
            // A player who already voted is never prompted in this session.
            DisconnectScript();
            Destroy(this);
        }
        else
        {
            // Interstitial ads are enabled the first time the threshold is reached, so this flag
            // shows a previous session got that far and the lower threshold applies.
            if (DataController.Instance.GetInterstitialAdsEnabled())
            {
                _rateUsThreshold = RATE_US_THRESHOLD_MIN;
            }

            _rateUsCounter = DataController.Instance.GetRateUsOverflowCounter();
        }
    }

    /// <summary>
    /// Removes every counter and death handler added in Start.
    /// </summary>
    private void DisconnectScript()
    {
        EventManager.EndlessStartEvent -= EventManager_CounterUpDoubleEvent;
        EventManager.ChallengeStartEvent -= EventManager_CounterUpEvent;
        EventManager.AvoidRedStartEvent -= EventManager_CounterUpEvent;
        EventManager.StayInWhiteStartEvent -= EventManager_CounterUpEvent;
        EventManager.StayInGreenStartEvent -= EventManager_CounterUpEvent;
        EventManager.PracticeStartEvent -= EventManager_CounterUpEvent;
        EventManager.WhileAfterPlayersDeadEvent -= EventManager_WhileAfterPlayersDeadEvent;
    }

    #endregion
}
