/*
 * Runs the once-a-day challenge shown in the daily challenge panel, with the day rolling over at
 * 13:00 local time. UpdateChallengeInfo compares the stored last visit with the next 13:00 after
 * it. Once that moment has passed it rolls a new challenge and pattern through RandomizeNewTask
 * and stores them in DataController; otherwise it shows the stored challenge and its completion
 * state. Update redraws the countdown about once a second while the panel is open and re-checks
 * during the first seconds of each hour. Events from EventManager drive initialization and
 * winning, and WinChallenge grants the reward only on the first win of a day.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChallengeController : MonoBehaviourSingleton<ChallengeController> {
    private bool _FirstOpen = true;
    [SerializeField]
    private Text _DailyDescription;
    [SerializeField]
    private GameObject _DailyRewardStripe;
    [SerializeField]
    private GameObject _DailyCompletedStripe;
    [SerializeField]
    private GameObject _DailyChallengePanel;
    [SerializeField]
    private Text _AdditionalTextInGamePanel;
    [SerializeField]
    private GameObject _DailyRewardIcon;
    /// <summary>
    /// Indexed by challenge number minus one; Start fills five slots.
    /// </summary>
    private string[] _descriptionsToDaily = new string[6];
    private DateTime _lastVisit;
    /// <summary>
    /// Hour of the daily rollover, used by both the countdown and the rollover check.
    /// </summary>
    private const int certainHour = 13;
    private DateTime _day;
    private DateTime _date;
    private DateTime _nextDayOnCertainHour;
    private long timeInSeconds;
    [SerializeField]
    private Text _DailyChallengeTimer;
    private DateTime now;
    private DateTime today;
    private DateTime nextDayOnCertainHour;
    private string hourText;
    private string minutePad;
    private string secondPad;
    private int extraHours;
    private CHALLENGE _challenge;
    /// <summary>
    /// Starts at 60 so the first Update on an open panel redraws at once, because 60 % 59 = 1
    /// passes the check.
    /// </summary>
    private float _dailyTmpTimer = 60;
    private void Update() {
        if(_DailyChallengePanel.activeSelf) {
            _dailyTmpTimer += Time.deltaTime;
            // After a reset to 0 the remainder reaches 1 after about one second, so the countdown
            // text redraws roughly once per second.
            if(_dailyTmpTimer % 59 >= 1) {
                _dailyTmpTimer = 0;
                minutePad = string.Empty;
                secondPad = string.Empty;
                now = DateTime.Now;
                today = now.Date;
                // Next 13:00 is today if it is still before 13:00, otherwise tomorrow.
                nextDayOnCertainHour = today.AddHours(certainHour).AddDays(now.Hour >= certainHour ? 1 : 0);
                // When the target falls on another calendar day, 24 hours are added so the hour
                // count stays positive across midnight and month ends.
                extraHours = nextDayOnCertainHour.Day != now.Day ? 24 : 0;
                // Shows hours left minus one, because the minute and second fields count down the
                // current hour. At 10:15:20 this gives 13-10-1 = 2, so the text is "2:44:39". At
                // 20:05:03 it gives 13-20-1+24 = 16, so the text is "16:54:56". A zero hour count
                // is dropped, so 12:30:00 shows "29:59".
                hourText = (certainHour - now.Hour - 1 + extraHours) == 0 ? string.Empty : (certainHour - now.Hour - 1 + extraHours).ToString() + ":";
                minutePad = (59 - now.Minute) < 10 ? "0" : minutePad;
                secondPad = (59 - now.Second) < 10 ? "0" : secondPad;
                _DailyChallengeTimer.text = hourText + minutePad + (59 - now.Minute).ToString() + ":" + secondPad + (59 - now.Second).ToString();
                // True during the first nine seconds of each hour, and the per-second redraw
                // repeats the check there. Repeats are harmless because UpdateChallengeInfo only
                // rerolls once the stored boundary has passed.
                if(now.Minute == 0 && 59 - now.Second > 50) {
                    UpdateChallengeInfo();
                }
            }
        }
    }
    void Start() {
        _descriptionsToDaily[0] = "STAY IN <i><color=#CEC6B3>WHITE</color></i> AREA \n AND SURVIVE FOR <color=yellow>20</color> SECONDS";
        _descriptionsToDaily[1] = "FOLLOW <i><color=#6BCF00>GREEN</color></i> AREA \n AND SURVIVE FOR <color=yellow>20</color> SECONDS";
        _descriptionsToDaily[2] = "AVOID <i><color=#F5002E>RED</color></i> AREA \n AND SURVIVE FOR <color=yellow>20</color> SECONDS";
        _descriptionsToDaily[3] = "DO <color=yellow>2</color> LAPS COUNTER CLOCKWISE";
        _descriptionsToDaily[4] = "DASH AND SURVIVE FOR <color=yellow>20</color> SECONDS";
        // Challenge data is read only after DataController reports it has loaded.
        EventManager.DataWasInitializedEvent += UpdateChallengeInfo;
        EventManager.WhileAfterPlayersDeadEvent += WhileafterPlayersDeadOnChallenge;
        EventManager.PlayerWonChallengeEvent += WinChallenge;
        MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(this.name);
    }
    public void Evt_ShowDailyChallengePanel() {
        // Forces an immediate countdown redraw on the next Update.
        _dailyTmpTimer = 60;
        UpdateChallengeInfo();
    }

    private void UpdateChallengeInfo() {
        // A stored first-visit year of 0 means nothing has been saved yet. The last visit is then
        // set to this time yesterday, which always puts the boundary at or before now, so a first
        // open always rolls a challenge.
        if(MonoBehaviourSingleton<DataController>.Instance.GetFirstVisit(0) == 0) {
            _lastVisit = DateTime.Now - new TimeSpan(1, 0, 0, 0);
            MonoBehaviourSingleton<DataController>.Instance.SetFirstVisit(_lastVisit.Year, _lastVisit.Month, _lastVisit.Day);
            _FirstOpen = true;
        } else {
            _lastVisit = MonoBehaviourSingleton<DataController>.Instance.GetLastVisit();
            _FirstOpen = false;
        }
        _day = _lastVisit;
        _date = _lastVisit.Date;
        // Boundary is 13:00 on the last visit's day, or the next day if that visit was at or after
        // 13:00. A visit at 11:00 on day D rolls over at D 13:00; a visit at 15:00 rolls over at
        // D+1 13:00.
        _nextDayOnCertainHour = _date.AddHours(certainHour).AddDays(_day.Hour >= certainHour ? 1 : 0);
        if(DateTime.Now >= _nextDayOnCertainHour) {
            RandomizeNewTask();
            // Storing now as the last visit moves the next rollover to the following 13:00.
            _lastVisit = DateTime.Now; 
            _DailyRewardIcon.SetActive(true);
            MonoBehaviourSingleton<DataController>.Instance.SetLastVisit(_lastVisit);
        } else {
            ChangeStripeIfPlayerCompletedDaily(MonoBehaviourSingleton<DataController>.Instance.GetIsChallengeCompletedToday());
            SetDescription(MonoBehaviourSingleton<DataController>.Instance.GetTodayChallenge());
        }
    }
    private void WinChallenge() {
        // Only the first win of the current challenge marks it complete and pays out. Later wins
        // run the after-death flow with confetti and no reward.
        if(!MonoBehaviourSingleton<DataController>.Instance.GetIsChallengeCompletedToday()) {
            MonoBehaviourSingleton<DataController>.Instance.SetIsChallengeCompleted(true);
            PlayerCompletedDaily();
        } else {
            MonoBehaviourSingleton<EventManager>.Instance.WhileAfterPlayersDead_HideElements();
            MonoBehaviourSingleton<EventManager>.Instance.WhileafterPlayerDead();
            MonoBehaviourSingleton<EffectsManager>.Instance.Evt_LaunchWorldConfetti();
        }
    }
    private void WhileafterPlayersDeadOnChallenge() {
    }

    public void Evt_StartChallenge() {
        MonoBehaviourSingleton<EventManager>.Instance.ChallengeReadyToStart();
    }
    private void PlayerCompletedDaily() {
        ChangeStripeIfPlayerCompletedDaily(true);
        GetRewardForChallenge();
    }
    private void GetRewardForChallenge() {
        double challengeInDays;
        // Rebuilds the first-visit date from its stored year, month and day.
        DateTime firstVisit = new DateTime(MonoBehaviourSingleton<DataController>.Instance.GetFirstVisit(0), MonoBehaviourSingleton<DataController>.Instance.GetFirstVisit(1), MonoBehaviourSingleton<DataController>.Instance.GetFirstVisit(2));
        DateTime tomorrow = DateTime.Now.AddDays(1);
        // Counts days from the first visit to this moment tomorrow. Both outcomes of the seven-day
        // check open the same challenge gift panel.
        challengeInDays = (tomorrow - firstVisit).TotalDays;
        if(challengeInDays % 7 == 0) {
            MonoBehaviourSingleton<EventManager>.Instance.ShowGiftPanel(GIFT.challenge);
        } else {
            MonoBehaviourSingleton<EventManager>.Instance.ShowGiftPanel(GIFT.challenge);
        }
    }
    private void ChangeStripeIfPlayerCompletedDaily(bool _isCompleted) {
        // The completed stripe and the reward stripe with its icon are shown in opposite states.
        _DailyCompletedStripe.SetActive(_isCompleted);
        _DailyRewardStripe.SetActive(!_isCompleted);
        _DailyRewardIcon.SetActive(!_isCompleted);
    }
    private void SetDescription(int daily) {
        // Expects a 1-based challenge number; 2 shows the green-area text at index 1.
        _DailyDescription.text = _descriptionsToDaily[daily - 1];
    }
    private void RandomizeNewTask() {
        // A new challenge starts uncompleted, both on screen and in storage.
        ChangeStripeIfPlayerCompletedDaily(false);
        MonoBehaviourSingleton<DataController>.Instance.SetIsChallengeCompleted(false);
        // Integer Range excludes its upper bound, so this yields 1, 2 or 3, which is stored and
        // cast to CHALLENGE.
        int rng = UnityEngine.Random.Range(1, 4);
        MonoBehaviourSingleton<DataController>.Instance.SetTodayChallenge(rng);
        MonoBehaviourSingleton<GameStateManager>.Instance.Challenge = (CHALLENGE)rng;
        SetDescription(rng);
        int patternNumber;
        // Yields 0 to 4 and selects one entry from the chosen challenge's list of five pattern
        // numbers.
        int rng2 = UnityEngine.Random.Range(0, 5);
        if(rng == 1) {
            switch(rng2) {
                case 0:
                patternNumber = 6;
                break;
                case 1:
                patternNumber = 30;
                break;
                case 2:
                patternNumber = 23;
                break;
                case 3:
                patternNumber = 55;
                break;
                case 4:
                patternNumber = 49;
                break;
                default:
                patternNumber = rng2;
                break;
            }
        } else if(rng == 2) {
            switch(rng2) {
                case 0:
                patternNumber = 0;
                break;
                case 1:
                patternNumber = 4;
                break;
                case 2:
                patternNumber = 8;
                break;
                case 3:
                patternNumber = 32;
                break;
                case 4:
                patternNumber = 39;
                break;
                default:
                patternNumber = rng2;
                break;
            }
        } else if(rng == 3) {
            switch(rng2) {
                case 0:
                patternNumber = 5;
                break;
                case 1:
                patternNumber = 25;
                break;
                case 2:
                patternNumber = 22;
                break;
                case 3:
                patternNumber = 4;
                break;
                case 4:
                patternNumber = 11;
                break;
                default:
                patternNumber = rng2;
                break;
            }
        } else if(rng == 4) {
            switch(rng2) {
                case 0:
                patternNumber = 40;
                break;
                case 1:
                patternNumber = 41;
                break;
                case 2:
                patternNumber = 3;
                break;
                case 3:
                patternNumber = 16;
                break;
                case 4:
                patternNumber = 24;
                break;
                default:
                patternNumber = rng2;
                break;
            }
        } else if(rng == 5) {
            switch(rng2) {
                case 0:
                patternNumber = 0;
                break;
                case 1:
                patternNumber = 1;
                break;
                case 2:
                patternNumber = 2;
                break;
                case 3:
                patternNumber = 3;
                break;
                case 4:
                patternNumber = 4;
                break;
                default:
                patternNumber = rng2;
                break;
            }
        } else {
            patternNumber = 0;
        }
        // Stores the chosen pattern so the challenge run can read it later.
        MonoBehaviourSingleton<DataController>.Instance.SetTodayPatternForChallenge(patternNumber);
    }
}
