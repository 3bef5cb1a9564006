/*
 * Runs a 20-second countdown for the timed play modes and shows it in a shared label, or shows lap
 * progress in practice. Start subscribes handlers to EventManager events: ready-to-start events
 * reset and start the countdown, pause events freeze it, and death stops it. When time runs out,
 * Update raises the win for the mode captured at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameModesTimerControler : MonoBehaviour
{
    private int _taskTime = 20;
    private float _taskTimer;
    private bool _isPlaying;
    private bool _isPaused;

    [SerializeField] Text _AdditionalTextInGamePanel;

    /// <summary>
    /// Captured in GameStart so that Win reports the mode that was running when the countdown
    /// began.
    /// </summary>
    private PLAY_MODE currentMode;

    void Start()
    {
        EventManager.PlayerIsDeadEvent += PlayerIsDead;
        EventManager.AvoidRedReadyToStartEvent += GameStart;
        EventManager.StayInWhiteReadyToStartEvent += GameStart;
        EventManager.StayInGreenReadyToStartEvent += GameStart;
        EventManager.ChallengeReadyToStartEvent += GameStart;
        EventManager.PracticeReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.LvlUpOnGameModeEvent += EventManager_LvlUpOnGameModeEvent;
        EventManager.PauseEvent += Pause;
        EventManager.UnPauseEvent += UnPause;
    }
    void Update()
    {
        if (_isPlaying && !_isPaused)
        {
            _taskTimer += Time.deltaTime;
            // Shows remaining seconds, truncated: after 7.4 s the label reads 12. Win fires on the
            // first frame past 20 s, when the difference turns negative.
            if (_taskTime - _taskTimer % 60 >= 0)
            {
                _AdditionalTextInGamePanel.text = ((int)(_taskTime - _taskTimer % 60)).ToString();
            }
            else
            {
                Win();
            }
        }
    }

    private void EventManager_PracticeReadyToStartEvent(int lvl)
    {
        // Shows 0 laps without starting the countdown, so practice never reaches Win.
        _AdditionalTextInGamePanel.gameObject.SetActive(true);
        _AdditionalTextInGamePanel.text = "LAPS : " + 0.ToString() + "/" + GameStateManager.Instance.PRACTICE_LAPS_COUNT_MAX.ToString();
    }

    private void EventManager_LvlUpOnGameModeEvent()
    {
        // Only practice updates the lap text; in other modes this event leaves the label alone.
        if (GameStateManager.Instance.PlayMode == PLAY_MODE.practice)
        {
            _AdditionalTextInGamePanel.text = "LAPS : " + GameStateManager.Instance.PracticeLapsCounter.ToString() + "/" + GameStateManager.Instance.PRACTICE_LAPS_COUNT_MAX.ToString();
        }
    }

    /// <summary>
    /// Two overloads with the same body let events with and without a level argument share one
    /// handler.
    /// </summary>
    private void GameStart(int lvl)
    {
        currentMode = GameStateManager.Instance.PlayMode;
        _isPlaying = true;
        _isPaused = false;
        _AdditionalTextInGamePanel.gameObject.SetActive(true);
        _AdditionalTextInGamePanel.text = _taskTime.ToString();
        _taskTimer = 0;
    }
    private void GameStart()
    {
        currentMode = GameStateManager.Instance.PlayMode;
        _isPlaying = true;
        _isPaused = false;
        _AdditionalTextInGamePanel.gameObject.SetActive(true);
        _AdditionalTextInGamePanel.text = _taskTime.ToString();
        _taskTimer = 0;
    }
    private void PlayerIsDead()
    {
        // Stops counting without resetting; the next ready-to-start event resets the timer.
        _isPlaying = false;
    }
    private void Win()
    {
        // Cleared first so that Update does not call Win again. Practice has no branch here and
        // raises nothing.
        _isPlaying = false;
        if (currentMode == PLAY_MODE.avoid_red)
            MonoBehaviourSingleton<EventManager>.Instance.PlayerWonAvoidRedLevel();
        else if (currentMode == PLAY_MODE.stay_in_white)
            MonoBehaviourSingleton<EventManager>.Instance.PlayerWonStayInWhiteLevel();
        else if (currentMode == PLAY_MODE.stay_in_green)
            MonoBehaviourSingleton<EventManager>.Instance.PlayerWonStayInGreenLevel();
        else if (currentMode == PLAY_MODE.challenge)
            MonoBehaviourSingleton<EventManager>.Instance.PlayerWonChallenge();
    }
    private void Pause()
    {
        // Pausing keeps _taskTimer, so the countdown resumes where it stopped.
        _isPaused = true;
    }
    private void UnPause()
    {
        _isPaused = false;
    }
}
