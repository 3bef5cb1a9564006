/*
 * Moves the player around a circle, tracks how far it has travelled, scores progress and decides
 * levels and deaths, driven by EventManager events and per-frame input. Ready-to-start events
 * reset and show the player while paused, and start events unpause it. Update then reads
 * TwoButtonsControl, turns _CenterPoint and accumulates signed degrees. The accumulated angle
 * feeds the fill image, awards a point every 3.6 degrees and detects lap wraps, which level up
 * through LvlUp in endless mode or LvlOnGameMode elsewhere. Trigger contacts with enemies,
 * diamonds and area zones decide deaths and pickups, guarded by short immortality windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviourSingleton<Player>
{
    private const float PLAYER_BULLETS_DISAPPEAR_TIME = .4f;
    /// <summary>
    /// Degrees per second in normal play; a boost raises the speed to 400 and DeactivateSpeedBoost
    /// restores this value.
    /// </summary>
    private const int PLAYER_STARTING_SPEED = 55;

    [SerializeField]
    private GameObject _CenterPoint;
    [SerializeField]
    private Image _FillingCircleImage;
    [SerializeField]
    private GameObject _Circle;
    [SerializeField]
    private GameObject _PlayerModel;
    [SerializeField]
    private GameObject _PlayerBall;
    [SerializeField]
    private bool _StopWhenNotPressed = true;
    [SerializeField]
    private GameObject _WinConfetti;
    [SerializeField]
    private TrailRenderer _TrailRenderer;
    [SerializeField]
    private ZenonEmotionController _EmotionController;

    private int _points;
    private int _lvl;
    private bool _isAlternativeControls;
    private int _playerSpeed;
    private PlayerDirection _playerDir;
    /// <summary>
    /// Changes only while a button is held, so releasing and pressing the same direction again
    /// plays no new sound.
    /// </summary>
    private PlayerDirection _LastDirection;

    private bool _doPlayerStartPlay;
    private float _currentValue;
    private float _prevDeg;
    private float _currDeg;
    /// <summary>
    /// Signed total of degrees travelled since the last InitializeGame; one lap is 360, so the lap
    /// fraction and lap crossings derive from it.
    /// </summary>
    private float _accumulatedDeg;
    /// <summary>
    /// Angle at which the next point is due, stepped by 3.6 degrees, so a full lap yields 100
    /// points.
    /// </summary>
    private float _checkpoint;
    private bool _correctWay;
    /// <summary>
    /// Backward wraps past the zero angle increment this counter and clear _correctWay; each
    /// forward wrap decrements it, and laps count again only once it is back at zero.
    /// </summary>
    private int _wrongWayCounter;

    public int Points { get { return _points; } }
    public int Lvl { get { return _lvl; } }
    /// <summary>
    /// Setting the scheme also sets the current direction at once: alternative controls start
    /// BACKWARD, which OnTouched later maps back.
    /// </summary>
    public bool IsAlternativeControls { get { return _isAlternativeControls; } set { _isAlternativeControls = value; if (value) _playerDir = PlayerDirection.BACKWARD; else _playerDir = PlayerDirection.FORWARD; } }
    public bool IsPlayerAlive { get { return _imAlive; } }
    public bool DoPlayerStartPlay { get { return _doPlayerStartPlay; } }
    /// <summary>
    /// Disabling steering applies the currently pressed direction one last time, since Update stops
    /// polling input, so the player keeps moving that way.
    /// </summary>
    public bool CanPlayerSteer { get { return _canPlayerSteer; } set { _canPlayerSteer = value; if (!value) OnTouched(TwoButtonsControl.PressedDirection); } }
    public bool IsDeadOnce { get { return _isDeadOnce; } }
    public bool IsBoosted { get { return _isBoosted; } }
    public bool IsPlayerPaused { get { return _isPaused; } }
    public bool IsPlayerSaved { get { return _isPlayerSaved; } }

    private bool _imAlive = true;
    private bool _canPlayerSteer = true;
    private bool _isDeadOnce;
    private bool _isImmortal;
    private bool _isBoosted;

    private int _retries;

    private bool _isPaused;

    private IEnumerator TimedPlayerImmortalityCoroutine;

    [SerializeField]
    private ParticleSystem _DeathParticle;
    [SerializeField]
    private ParticleSystem _PlayerCircle;

    private bool _isPlayerSaved;
    private TouchPhase _previousPhase;

    [SerializeField]
    private ParticleSystem _FrontParticle;
    [SerializeField]
    private ParticleSystem _BackParticle;

    [SerializeField]
    private SphereCollider _PlayerMainTrigger;
    [SerializeField]
    private SphereCollider _PlayerEmotionTrigger;

    /// <summary>
    /// InitializeGame runs before any event so counters are in a known state, and the player stays
    /// hidden until a ready-to-start event shows it.
    /// </summary>
    void Start()
    {
        InitializeGame();
        HideCircleAndPlayer();

        EventManager.EndlessStartEvent += EndlessStart;
        EventManager.EndlessReadyToStartEvent += EndlessReadyToStartPlayer;
        EventManager.PracticeReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.AvoidRedReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInWhiteReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInGreenReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.PracticeStartEvent += EventManager_PracticeStartEvent;
        EventManager.AvoidRedStartEvent += EventManager_PracticeStartEvent;
        EventManager.StayInWhiteStartEvent += EventManager_PracticeStartEvent;
        EventManager.StayInGreenStartEvent += EventManager_PracticeStartEvent;

        // Both deaths and level-ups start the 0.5 s window of TimedImmortalityCoroutine.
        EventManager.PlayerIsDeadEvent += TimedImmortality;
        EventManager.LvlUpEvent += TimedImmortality;

        EventManager.ChallengeStartEvent += DailyChallengeStart;
        EventManager.ChallengeReadyToStartEvent += DailyChallengeReadyToStart;

        EventManager.PauseEvent += PausePlayer;
        EventManager.UnPauseEvent += UnPausePlayer;

        EventManager.WhileAfterPlayersDead_HideElementsEvent += WhileAfterDead_HideElements;
        EventManager.PlayerWonChallengeEvent += WhileAfterDead_HideElements;
        EventManager.PlayerWonPracticeLevelEvent += WhileAfterDead_HideElements;
        EventManager.PlayerWonAvoidRedLevelEvent += WhileAfterDead_HideElements;
        EventManager.PlayerWonStayInWhiteLevelEvent += WhileAfterDead_HideElements;
        EventManager.PlayerWonStayInGreenLevelEvent += WhileAfterDead_HideElements;

        EventManager.LvlUpEvent += EventManager_LvlUpEvent;

        MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(this.name);

        EventManager.PlayerIsSavedEvent += PlayerIsSaved;
        EventManager.PlayerIsBoostedEvent += ActivateSpeedBoost;
    }

    public void ChangePlayerEmotion(ZenonEmotionController.PlayerState state)
    {
        _EmotionController.ChangeSprite(state);
    }

    private void Update()
    {
        // Steering is off during a speed boost, so the boost's forced FORWARD direction is not
        // overwritten by input.
        if (_canPlayerSteer)
        {

            // No press means STOP, so the player moves only while a button is held.
            if (!TwoButtonsControl.Pressed)
                OnTouched(PlayerDirection.STOP);
            else
            {
                if (TwoButtonsControl.PressedDirection == PlayerDirection.FORWARD && _imAlive)
                {
                    // Sounds play only on a change of pressed direction, compared on the raw input
                    // before any alternative-controls swap.
                    if (_LastDirection != TwoButtonsControl.PressedDirection)
                        MonoBehaviourSingleton<AudioManager>.Instance.Evt_PlayPlayerGoingForward();
                }
                else
                {
                    if (_LastDirection != TwoButtonsControl.PressedDirection && _imAlive)
                        MonoBehaviourSingleton<AudioManager>.Instance.Evt_PlayPlayerGoingBackward();
                }

                OnTouched(TwoButtonsControl.PressedDirection);

                _LastDirection = TwoButtonsControl.PressedDirection;
            }

        }

        // Movement needs all three conditions. PauseButton and DeactivateSpeedBoost stop it by
        // clearing _doPlayerStartPlay.
        if (!_isPaused && _imAlive && _doPlayerStartPlay)
        {

            if (_playerDir == PlayerDirection.FORWARD)
            {
                // Forward turns the centre point about its own position on the negative Z axis at
                // _playerSpeed degrees per second.
                _CenterPoint.transform.RotateAround(_CenterPoint.transform.position, -Vector3.forward, _playerSpeed * Time.deltaTime);

            }
            else if (_playerDir == PlayerDirection.BACKWARD)
            {
                // In endless and practice the player cannot back up past the starting angle,
                // because backward motion needs _accumulatedDeg above zero; other modes allow it
                // freely.
                if (_accumulatedDeg > 0 || (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode != PLAY_MODE.endless && MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode != PLAY_MODE.practice))
                    _CenterPoint.transform.RotateAround(_CenterPoint.transform.position, Vector3.forward, _playerSpeed * Time.deltaTime);
            }


            //rozmieszczenie punktów na okregu
            _currDeg = _CenterPoint.transform.localRotation.eulerAngles.z;
            // Euler z lies in 0..360, so a frame that crosses zero shows a jump. Forward example:
            // prev 350 and curr 5 give -345, so 360 - 345 = 15 degrees are added.
            if (_playerDir == PlayerDirection.FORWARD)
            {
                if (_currDeg - _prevDeg >= 0)
                {
                    _accumulatedDeg += (_currDeg - _prevDeg);
                }
                else
                {
                    _accumulatedDeg += 360 - Mathf.Abs(_currDeg - _prevDeg);
                }
            }
            else
            {
                // Backward and STOP both land here. Example: prev 5 and curr 350 give 345, so 15
                // degrees are subtracted; with no motion the difference is zero.
                if (_currDeg - _prevDeg <= 0)
                {
                    _accumulatedDeg -= (_prevDeg - _currDeg);
                }
                else
                {
                    _accumulatedDeg -= 360 - Mathf.Abs(_currDeg - _prevDeg);
                }
            }

            // Fraction of the current lap: with _accumulatedDeg 450 and _lvl 1 it is 1.25 - 1 =
            // 0.25, which also drives the fill image.
            _currentValue = _accumulatedDeg / 360 - _lvl;
            _FillingCircleImage.fillAmount = _currentValue;

            // Past three quarters of a lap the near-finish face shows, unless the emotion
            // controller has it locked.
            if (_currentValue > 0.75f)
            {
                if (!_EmotionController.AreEmotionsLocked)
                    ChangePlayerEmotion(ZenonEmotionController.PlayerState.nearfinish);
            }


            // Points are withheld while going the wrong way; the checkpoint stays put, so lost
            // ground must be regained before scoring resumes.
            if (_correctWay && _accumulatedDeg >= _checkpoint)
            {
                _points++;
                MonoBehaviourSingleton<EventManager>.Instance.ChangeScore(_points);
                _checkpoint += 3.6f;

                // Catches up when one frame covers several checkpoints. At 400 deg/s a 0.03 s
                // frame moves 12 degrees, worth three points, each reported separately.
                while (_accumulatedDeg >= _checkpoint)
                {
                    _points++;
                    MonoBehaviourSingleton<EventManager>.Instance.ChangeScore(_points);
                    _checkpoint += 3.6f;
                }
            }

            //wykrywanie nowego okrazenia
            if (_currDeg - _prevDeg < -180f)
            {
                // Reached on a forward wrap, a drop of more than 180 degrees from near 360 to near
                // 0; this first pays back one earlier backward wrap.
                if (_wrongWayCounter > 0)
                    _wrongWayCounter--;

                if (_wrongWayCounter <= 0)
                {
                    // After one backward wrap the counter is 1. The next forward wrap brings it to
                    // 0 and only restores _correctWay, and just the wrap after that levels up.
                    if (_correctWay)
                    {
                        if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.endless)
                        {
                            LvlUp();
                        }
                        else
                        {
                            LvlOnGameMode();
                        }
                    }
                    else
                        _correctWay = true;
                }
            }



            // A jump above 180 degrees means the angle wrapped from near 0 to near 360, so the lap
            // boundary was crossed backwards.
            if (_currDeg - _prevDeg > 180f)
            {
                _correctWay = false;
                _wrongWayCounter++;
            }
            // The baseline for the next frame's difference; it is not updated while movement is
            // halted.
            _prevDeg = _currDeg;



        }

    }


    /// <summary>
    /// Enemy contact kills on every hit unless immortal; _isDeadOnce is set on the first hit but
    /// does not block later enemy deaths.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Enemy"))
        {
            if (!_isImmortal)
            {
                if (!_isDeadOnce)
                {
                    Dead();
                    _isDeadOnce = true;
                }
                else
                {
                    Dead();
                }
            }
        }
        else if (c.CompareTag("Diamond"))
        {
            ChangePlayerEmotion(ZenonEmotionController.PlayerState.diamondcollect);
            MonoBehaviourSingleton<DiamondController>.Instance.DiamondCollected(c.gameObject);
            MonoBehaviourSingleton<EventManager>.Instance.DiamondCollected();
        }
        else if(c.CompareTag("Area"))
        {
            // Entering the area is lethal only in the red modes: the burn_aree challenge or
            // avoid_red.
            if (
                (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.challenge && MonoBehaviourSingleton<GameStateManager>.Instance.Challenge == CHALLENGE.burn_aree) || MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.avoid_red
                )
            {
                // Unlike enemies, an area can kill only before the player's first death in this
                // run, because _isDeadOnce blocks it afterwards.
                if(!_isImmortal && !_isDeadOnce)
                {
                    _isDeadOnce = true;
                    Dead();
                }
            }
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Area"))
        {
            // Leaving the area is lethal in the constant or moving area challenges and in
            // stay_in_white or stay_in_green.
            if (
                (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.challenge && (MonoBehaviourSingleton<GameStateManager>.Instance.Challenge == CHALLENGE.area_const || MonoBehaviourSingleton<GameStateManager>.Instance.Challenge == CHALLENGE.area_moving))||
                (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_white || MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_green)
                )
            {
                if (!_isImmortal && !_isDeadOnce)
                {
                    _isDeadOnce = true;
                    Dead();
                }
            }
        }
    }

    /// <summary>
    /// Resets the run: centre point back to a 180-degree yaw, counters to zero, direction STOP,
    /// first checkpoint at 3.6 degrees and normal speed. _isImmortal, _isBoosted and _isPaused are
    /// left as they are.
    /// </summary>
    private void InitializeGame()
    {
        _CenterPoint.transform.eulerAngles = new Vector3(0f, 180, 0f);
        _doPlayerStartPlay = false;
        _isDeadOnce = false;
        _imAlive = true;
        _points = 0;
        _lvl = 0;

        _playerDir = PlayerDirection.STOP;
        _correctWay = true;
        _checkpoint = 3.6f;
        _playerSpeed = PLAYER_STARTING_SPEED;
        _prevDeg = 0;
        _currDeg = 0;
        _currentValue = 0;
        _accumulatedDeg = 0;
        _isPlayerSaved = false;

        _FillingCircleImage.fillAmount = 0f;

        _canPlayerSteer = true;
        _wrongWayCounter = 0;
    }

    /// <summary>
    /// Resets this object's rotation, stores score and level only in endless mode, announces the
    /// death and shows the dead face; clearing _imAlive last halts movement in Update.
    /// </summary>
    private void Dead()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
        if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.endless)
        {
            MonoBehaviourSingleton<EventManager>.Instance.SetScore(_points, _lvl);
        }

        MonoBehaviourSingleton<EventManager>.Instance.PlayerIsDead();

        _EmotionController.Evt_OverrideCurrentZenonState(ZenonEmotionController.PlayerState.dead);

        _imAlive = false;
    }

    /// <summary>
    /// Revival re-enables movement and shows the player; _isDeadOnce stays set, so areas can no
    /// longer kill for the rest of the run.
    /// </summary>
    private void PlayerIsSaved()
    {
        _imAlive = true;
        _isPlayerSaved = true;
        ShowCircleAndPlayer();
    }

    /// <summary>
    /// Each call starts its own coroutine, so with overlapping calls the flag clears when the
    /// earliest one finishes.
    /// </summary>
    private void TimedImmortality()
    {
        StartCoroutine(TimedImmortalityCoroutine());
    }

    IEnumerator TimedImmortalityCoroutine()
    {
        _isImmortal = true;
        yield return new WaitForSeconds(.5f);
        _isImmortal = false;
    }

    private void EventManager_LvlUpEvent()
    {
    }

    void WhileAfterDead_HideElements()
    {
        HideCircleAndPlayer();
    }

    void HideCircleAndPlayer()
    {
        _FillingCircleImage.gameObject.SetActive(false);
        _Circle.SetActive(false);
        _PlayerModel.SetActive(false);
        _PlayerMainTrigger.enabled = false;
    }

    void ShowCircleAndPlayer()
    {
        _FillingCircleImage.gameObject.SetActive(true);
        _Circle.SetActive(true);
        _PlayerModel.SetActive(true);
        _PlayerMainTrigger.enabled = true;
    }

    private void DailyChallengeStart()
    {
        UnPausePlayer();
    }
    /// <summary>
    /// Ready handlers reset, show and pause; the matching start handler then unpauses, so a start
    /// must follow a ready for the player to move.
    /// </summary>
    private void DailyChallengeReadyToStart()
    {
        InitializeGame();
        ShowCircleAndPlayer();
        PausePlayer();
    }
    void EndlessStart()
    {
        UnPausePlayer();
    }

    void EndlessReadyToStartPlayer()
    {
        InitializeGame();
        ShowCircleAndPlayer();
        PausePlayer();
    }

    


    private void EventManager_PracticeStartEvent()
    {
        EndlessStart();
    }

    /// <summary>
    /// Practice and the three area modes reuse the endless ready and start handlers; the mission
    /// number is ignored.
    /// </summary>
    private void EventManager_PracticeReadyToStartEvent(int mission)
    {
        EndlessReadyToStartPlayer();
    }

    /// <summary>
    /// Same steps as EndlessReadyToStartPlayer: resets, shows and pauses the player.
    /// </summary>
    private void SetPlayerToInvisible()
    {
        InitializeGame();
        ShowCircleAndPlayer();
        PausePlayer();
    }

    /// <summary>
    /// Update also requires _doPlayerStartPlay, so pausing clears both flags.
    /// </summary>
    private void PausePlayer()
    {
        _isPaused = true;
        _doPlayerStartPlay = false;
    }

    void UnPausePlayer()
    {
        _isPaused = false;
        _doPlayerStartPlay = true;
    }

    /// <summary>
    /// Non-endless modes only reset the fill image, advance the level and notify EventManager, with
    /// no immortality or emotion change.
    /// </summary>
    private void LvlOnGameMode()
    {
        _FillingCircleImage.fillAmount = 0;
        _lvl++;
        MonoBehaviourSingleton<EventManager>.Instance.LvlUpOnGameMode();
    }

    private void LvlUp()
    {
        _EmotionController.LockEmotionState(false);
        ChangePlayerEmotion(ZenonEmotionController.PlayerState.finishedcircle);

        // Twenty fixed steps of immortality after a lap, about 0.4 s at Unity's default 0.02 s
        // fixed step; skipped if a window is already running.
        if (!_isImmortal)
            StartCoroutine(ImmortalOnDoNextLvl());

        MonoBehaviourSingleton<EventManager>.Instance.LvlUp();

        if (_isBoosted)
        {
            // Random.Range with ints excludes the maximum, so the threshold is 3 or 4 and is
            // re-rolled each lap; _lvl is compared before it is incremented below.
            if (_lvl >= UnityEngine.Random.Range(3, 5))
                DeactivateSpeedBoost();
        }

        _FillingCircleImage.fillAmount = 0;
        _lvl++;
    }

    /// <summary>
    /// Sets _canPlayerSteer directly rather than through CanPlayerSteer, so no input is applied. It
    /// forces forward motion at 400 deg/s with a denser particle ring.
    /// </summary>
    public void ActivateSpeedBoost()
    {
        _isBoosted = true;

        _playerSpeed = 400;
        _isPaused = false;
        _doPlayerStartPlay = true;
        _canPlayerSteer = false;
        _playerDir = PlayerDirection.FORWARD;
        ParticleSystem.EmissionModule emission = _PlayerCircle.emission;
        emission.rateOverTime = 200f;
    }

    /// <summary>
    /// After the boost the player stands still, paused and not started, with steering back on and
    /// its direction reset by control scheme. It waits for Evt_StartEndlessWithoutBoost or a start
    /// event.
    /// </summary>
    private void DeactivateSpeedBoost()
    {
        _playerSpeed = PLAYER_STARTING_SPEED;

        MonoBehaviourSingleton<EventManager>.Instance.PlayerBoostDeactivated();

        _PlayerModel.SetActive(true);
        _canPlayerSteer = true;
        _doPlayerStartPlay = false;
        _isPaused = true;
        _isBoosted = false;

        if (_isAlternativeControls)
            _playerDir = PlayerDirection.BACKWARD;
        else
            _playerDir = PlayerDirection.FORWARD;

        ParticleSystem.EmissionModule emission = _PlayerCircle.emission;
        emission.rateOverTime = 20f;
    }

    IEnumerator ImmortalOnDoNextLvl()
    {
        _isImmortal = true;
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForFixedUpdate();
        }
        _isImmortal = false;
    }

    /// <summary>
    /// Halts movement by clearing _doPlayerStartPlay while leaving _isPaused false.
    /// </summary>
    public void PauseButton()
    {
        _doPlayerStartPlay = false;
        _isPaused = false;
    }

    /// <summary>
    /// Ignored during a boost. Otherwise it starts movement with the scheme's default direction and
    /// raises the start request matching the current mode; an unlisted mode raises nothing.
    /// </summary>
    public void Evt_StartEndlessWithoutBoost()
    {
        if (!_isBoosted)
        {
            _doPlayerStartPlay = true;

            if (_isAlternativeControls)
            {
                _playerDir = PlayerDirection.BACKWARD;
            }
            else
            {
                _playerDir = PlayerDirection.FORWARD;
            }

            if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.endless)
                MonoBehaviourSingleton<EventManager>.Instance.StartEndlessEvent();
            else
                if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.challenge)
                MonoBehaviourSingleton<EventManager>.Instance.ChallengeStart();
            else
                    if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.practice)
                MonoBehaviourSingleton<EventManager>.Instance.StartPractice();
            else
                        if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.avoid_red)
                MonoBehaviourSingleton<EventManager>.Instance.StartAvoidRed();
            else
                            if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_white)
                MonoBehaviourSingleton<EventManager>.Instance.StartStayInWhite();
            else
                                if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_green)
                MonoBehaviourSingleton<EventManager>.Instance.StartStayInGreen();
        }
    }


    /// <summary>
    /// Alternative controls swap FORWARD and BACKWARD; any other value, STOP included, becomes
    /// STOP.
    /// </summary>
    void OnTouched(PlayerDirection playerDir)
    {
        if (!_isAlternativeControls)
        {
            _playerDir = playerDir;
        }
        else
        {
            if (playerDir==PlayerDirection.BACKWARD)
            {
                _playerDir = PlayerDirection.FORWARD;
            }
            else if (playerDir==PlayerDirection.FORWARD)
            {
                _playerDir = PlayerDirection.BACKWARD;
            }
            else
            {
                _playerDir = PlayerDirection.STOP;
            }
        }
    }
}
