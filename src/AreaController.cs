/*
 * Shows, colors and spins a translucent area sprite around the world origin to suit the current
 * play mode and challenge, driven only by EventManager events. A ready-to-start event calls
 * ActivateChallengeArea, which pauses the area, restores the pose captured in Start and picks
 * color, speed and toggle interval. A start or unpause event then lets Update run, and Update
 * alternates between spinning and holding still each time the timer passes the threshold. Win,
 * death and hide events stop the rotation, pause it and hide the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaController : MonoBehaviourSingleton<AreaController>
{
    [SerializeField]
    private SpriteRenderer _Reflector;


    /// <summary>
    /// Whether Update currently spins; the timer flips it, so rotation runs in alternating bursts
    /// and holds.
    /// </summary>
    bool _isRotating;
    Vector3 _startPos;
    Quaternion _startRot;
    /// <summary>
    /// Degrees per second used by Update, set by ChangeSpeed; zero also freezes the timer, so the
    /// area never toggles into rotation.
    /// </summary>
    int _speed = 10;

    bool _isPaused;

    float timer;
    /// <summary>
    /// Seconds of spinning or holding before _isRotating flips. With SLOW's 3 s at 40 deg/s, the
    /// area turns 120 degrees and then holds still for 3 s.
    /// </summary>
    float timerThreshold = 3f;

    public bool Pause { get { return _isPaused; } set { _isPaused = value; } }

    /// <summary>
    /// The start pose is captured here, before any event can move the sprite, because ResetPos
    /// restores exactly these values.
    /// </summary>
    void Start()
    {
        _startPos = _Reflector.gameObject.transform.position;
        _startRot = _Reflector.gameObject.transform.rotation;

        EventManager.ChallengeStartEvent += UnPause;
        EventManager.AvoidRedStartEvent += UnPause;
        EventManager.StayInWhiteStartEvent += UnPause;
        EventManager.StayInGreenStartEvent += UnPause;
        EventManager.ChallengeReadyToStartEvent += DailyChallengeReadyToStart;

        EventManager.AvoidRedReadyToStartEvent += ModeWithAreaReadyToStart;
        EventManager.StayInWhiteReadyToStartEvent += ModeWithAreaReadyToStart;
        EventManager.StayInGreenReadyToStartEvent += ModeWithAreaReadyToStart;

        EventManager.PlayerIsDeadEvent += PlayerIsDead;

        EventManager.PlayerWonChallengeEvent += HideReflector;
        EventManager.PlayerWonAvoidRedLevelEvent += HideReflector;
        EventManager.PlayerWonStayInWhiteLevelEvent += HideReflector;
        EventManager.PlayerWonStayInGreenLevelEvent += HideReflector;
        EventManager.WhileAfterPlayersDead_HideElementsEvent += HideReflector;

        EventManager.PauseEvent += PauseGame;
        EventManager.UnPauseEvent += UnPause;
    }

    void Update()
    {
        if (!_isPaused)
        {
            // Turns this object's own transform about the world origin on the negative Z axis, not
            // the sprite's transform.
            if (_isRotating)
                transform.RotateAround(Vector3.zero, -Vector3.forward, _speed * Time.deltaTime);

            // With speed zero (RotatingType.NONE) the timer stays frozen, so a still area never
            // starts spinning.
            if (_speed != 0)
            {
                timer += Time.deltaTime;

                // Strictly greater: with REALLY_FAST (90 deg/s, 1 s) each burst covers about 90
                // degrees and is followed by about 1 s of stillness.
                if (timer > timerThreshold)
                {
                    _isRotating = !_isRotating;
                    timer = 0f;
                }
            }
        }
    }

    void ModeWithAreaReadyToStart(int lvl)
    {
        ActivateChallengeArea();
    }

    void DailyChallengeReadyToStart()
    {

        ActivateChallengeArea();
    }

    /// <summary>
    /// Runs on wins and on the post-death hide event; the area stays paused until a start or
    /// unpause event.
    /// </summary>
    void HideReflector()
    {
        _Reflector.gameObject.SetActive(false);
        _isRotating = false;
        _isPaused = true;
        ResetPos();
    }

    void ResetPos()
    {
        _Reflector.gameObject.transform.position = _startPos;
        _Reflector.gameObject.transform.rotation = _startRot;
        timer = 0f;
    }

    /// <summary>
    /// Ten turns of minus 10 degrees give a 100 degree counter-clockwise offset for the red zone
    /// from the start pose, which every activation restores first.
    /// </summary>
    void SetForBurningAreaPos()
    {
        
        for (int i = 0; i < 10; i++)
        {
            transform.RotateAround(Vector3.zero, -Vector3.forward, -10f);
        }
    }

    void PauseGame()
    {
        _isPaused = true;
    }

    void UnPause()
    {
        _isPaused = false;
    }

    void PlayerIsDead()
    {
        _isRotating = false;
        _isPaused = true;
    }

    /// <summary>
    /// Leaves the area paused; it moves only after a start or unpause event clears _isPaused.
    /// </summary>
    void ActivateChallengeArea()
    {
        _isPaused = true;
        ResetPos();
        var challenge = MonoBehaviourSingleton<GameStateManager>.Instance.Challenge;
        var mode = MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode;

        // Shown by default so that each branch below only styles it. Do_laps challenges, and dash
        // in any mode, hide it again.
        _Reflector.gameObject.SetActive(true);

        if ((mode == PLAY_MODE.challenge && challenge == CHALLENGE.do_laps) || challenge == CHALLENGE.dash)
        {
            _Reflector.gameObject.SetActive(false);
        }
        else if (
            (mode == PLAY_MODE.challenge && challenge == CHALLENGE.area_const) || mode == PLAY_MODE.stay_in_white
            )
        {
            _Reflector.color = Color.white;
            _isRotating = false;
            ChangeSpeed((int)RotatingType.NONE);
        }
        else if (
            (mode == PLAY_MODE.challenge && challenge == CHALLENGE.area_moving) || mode == PLAY_MODE.stay_in_green
            )
        {
            _Reflector.color = Color.green;
            _isRotating = true;
            ChangeSpeed((int)RotatingType.SLOW);
        }
        else if (
            (mode == PLAY_MODE.challenge && challenge == CHALLENGE.burn_aree) || mode == PLAY_MODE.avoid_red
            )
        {
            _Reflector.color = Color.red;
            SetForBurningAreaPos();
            _isRotating = true;
            ChangeSpeed((int)RotatingType.REALLY_FAST);
        }

        // Runs for every outcome, hidden or not. The chosen color, or the previous one if no
        // branch matched (speed then unchanged too), is drawn at 30% opacity.
        Color color = _Reflector.color;
        color.a = .3f;
        _Reflector.color = color;
    }

    /// <summary>
    /// NONE is -1, so SLOW through REALLY_FAST are 0 to 3; ChangeSpeed receives these as ints.
    /// </summary>
    enum RotatingType
    {
        NONE = -1,
        SLOW,
        NORMAL,
        FAST,
        REALLY_FAST
    }

    /// <summary>
    /// Maps a RotatingType value to speed and toggle interval. Only values outside -1..3 reach
    /// default (40 deg/s, 1 s), while the parameter default of 0 selects SLOW.
    /// </summary>
    void ChangeSpeed(int typeOfRotating = 0)
    {
        switch (typeOfRotating)
        {
            case (int)RotatingType.NONE:
                // Zero speed also freezes the timer in Update, so this threshold is never reached.
                _speed = 0;
                timerThreshold = 1f;
                break;

            case (int)RotatingType.SLOW:
                _speed = 40;
                timerThreshold = 3f;
                break;
            case (int)RotatingType.NORMAL:
                _speed = 30;
                timerThreshold = 1f;
                break;
            case (int)RotatingType.FAST:
                _speed = 50;
                timerThreshold = 1f;
                break;
            case (int)RotatingType.REALLY_FAST:
                _speed = 90;
                timerThreshold = 1f;
                break;

            default:
                _speed = 40;
                timerThreshold = 1f;
                break;
        }
    }
}
