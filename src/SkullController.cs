/*
 * Drives the skull that shoots, reacts to hits and grows after the player dies. When the player
 * dies, a delayed laugh starts a "counter": Update scales the skull from 1 toward 30 along _curve.
 * At 12 it raises a hide-elements event once; at 30 it hides the skull and hat and may raise
 * WhileafterPlayerDead. _isFlying blocks hit and shot animations from the fly-in until
 * WildSkullAppeared clears it. The first two look-at scripts are turned on when the skull shows
 * and off on death or a win.
 */
using UnityEngine;

public class SkullController :  MonoBehaviourSingleton<SkullController>
{
    private Animator _skullAnimator;
    private GameObject _skullModel;

    private Vector3 _startSkullSize;
    /// <summary>
    /// Target scale of the counter growth and the default growth rate; a quick counter raises the
    /// rate to 30.
    /// </summary>
    const short FINISH_SCALE = 30;
    const short STARTING_SPEED = 10;
    private float _curveTimer;
    public bool _isAnimate;
    public bool _isPause;
    public bool _isHalfOfMaxScale;
    /// <summary>
    /// Multiplies the growth rate, evaluated at the seconds since the counter started.
    /// </summary>
    public AnimationCurve _curve;
    private Vector3 maxScale = FINISH_SCALE * Vector3.one;
    /// <summary>
    /// Set while the fly-in plays, so shot and hit animations don't cut it off.
    /// </summary>
    private bool _isFlying = false;
    private bool _lookAtPlayer = false;
    [SerializeField]
    private SkullLookAtPlayer[] _SkullLookAtPlayerScripts;
    /// <summary>
    /// Marks a speeded-up counter; the speed goes back to STARTING_SPEED when growth ends.
    /// </summary>
    private bool _isQuick;
    private short _speed = STARTING_SPEED;

    /// <summary>
    /// Setter only; PauseGame and UnPauseGame change the same flag.
    /// </summary>
    public bool IsPause
    {
        set { _isPause = value; }
    }

    void Start ()
    {
        InitSkull();
        EventManager.ShotMainEvent += PlayShot;
        EventManager.LvlUpEvent += LvlUpSkull;
        EventManager.PlayerIsDeadEvent += PlayerIsDead;
        EventManager.PlayerIsSavedEvent += PlayerIsSaved;
        EventManager.WhileAfterPlayersDeadEvent += WhileAfterPlayerIsDead;

        EventManager.EndlessStartEvent += ActivateShowSkullAnim;
        EventManager.ChallengeReadyToStartEvent += ShowSkull;

        EventManager.PracticeReadyToStartEvent += ShowSkullMission;
        EventManager.AvoidRedReadyToStartEvent += ShowSkullMission;
        EventManager.StayInWhiteReadyToStartEvent += ShowSkullMission;
        EventManager.StayInGreenReadyToStartEvent += ShowSkullMission;

        EventManager.PlayerWonPracticeLevelEvent += WhileAfterPlayerIsDead;
        EventManager.PlayerWonAvoidRedLevelEvent += WhileAfterPlayerIsDead;
        EventManager.PlayerWonStayInWhiteLevelEvent += WhileAfterPlayerIsDead;
        EventManager.PlayerWonStayInGreenLevelEvent += WhileAfterPlayerIsDead;
        EventManager.PlayerWonChallengeEvent += WhileAfterPlayerIsDead;

        EventManager.PlayerIsBoostedEvent += ActivateShowSkullAnim;
        EventManager.WildSkullAppearedEvent += SkullEndFlyAnimation;

        // Win events also route to WhileAfterPlayerIsDead above, so winning both hides the skull
        // and stops the eyes.
        EventManager.PlayerWonChallengeEvent += EventManager_PlayerWonEvent;
        EventManager.PlayerWonPracticeLevelEvent += EventManager_PlayerWonEvent;
        EventManager.PlayerWonAvoidRedLevelEvent += EventManager_PlayerWonEvent;
        EventManager.PlayerWonStayInWhiteLevelEvent += EventManager_PlayerWonEvent;
        EventManager.PlayerWonStayInGreenLevelEvent += EventManager_PlayerWonEvent;

        EventManager.Instance.ClassWasInitialized(this.name);
    }

    /// <summary>
    /// Removes every handler added in Start, so a destroyed skull is not called by EventManager's
    /// events.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.ShotMainEvent -= PlayShot;
        EventManager.LvlUpEvent -= LvlUpSkull;
        EventManager.PlayerIsDeadEvent -= PlayerIsDead;
        EventManager.PlayerIsSavedEvent -= PlayerIsSaved;
        EventManager.WhileAfterPlayersDeadEvent -= WhileAfterPlayerIsDead;
        EventManager.EndlessStartEvent -= ActivateShowSkullAnim;
        EventManager.ChallengeReadyToStartEvent -= ShowSkull;
        EventManager.PracticeReadyToStartEvent -= ShowSkullMission;
        EventManager.AvoidRedReadyToStartEvent -= ShowSkullMission;
        EventManager.StayInWhiteReadyToStartEvent -= ShowSkullMission;
        EventManager.StayInGreenReadyToStartEvent -= ShowSkullMission;
        EventManager.PlayerWonPracticeLevelEvent -= WhileAfterPlayerIsDead;
        EventManager.PlayerWonAvoidRedLevelEvent -= WhileAfterPlayerIsDead;
        EventManager.PlayerWonStayInWhiteLevelEvent -= WhileAfterPlayerIsDead;
        EventManager.PlayerWonStayInGreenLevelEvent -= WhileAfterPlayerIsDead;
        EventManager.PlayerWonChallengeEvent -= WhileAfterPlayerIsDead;
        EventManager.PlayerIsBoostedEvent -= ActivateShowSkullAnim;
        EventManager.WildSkullAppearedEvent -= SkullEndFlyAnimation;
        EventManager.PlayerWonChallengeEvent -= EventManager_PlayerWonEvent;
        EventManager.PlayerWonPracticeLevelEvent -= EventManager_PlayerWonEvent;
        EventManager.PlayerWonAvoidRedLevelEvent -= EventManager_PlayerWonEvent;
        EventManager.PlayerWonStayInWhiteLevelEvent -= EventManager_PlayerWonEvent;
        EventManager.PlayerWonStayInGreenLevelEvent -= EventManager_PlayerWonEvent;
    }

    /// <summary>
    /// Only indices 0 and 1 are used, so the array needs at least two entries.
    /// </summary>
    void EventManager_PlayerWonEvent()
    {
        for (int i =0;i<2; i++)
            _SkullLookAtPlayerScripts[i].enabled = false;
    }

    /// <summary>
    /// Growth advances only while a counter runs and the game is not paused.
    /// </summary>
    void Update () 
    {
        if (_isAnimate && !_isPause)
        {
            // MoveTowards caps each step at the target, so the scale never overshoots 30.
            transform.localScale = Vector3.MoveTowards(transform.localScale, maxScale, Time.deltaTime * _speed * _curve.Evaluate(_curveTimer));
            _curveTimer += Time.deltaTime;
            // maxScale.x / 2.5 is 12; the flag makes the hide event fire once per counter.
            if (transform.localScale.x >= maxScale.x / 2.5f && !_isHalfOfMaxScale)
            {
                EventManager.Instance.WhileAfterPlayersDead_HideElements(); //hides player and other elements on screen
                _isHalfOfMaxScale = true;
            }
            if (transform.localScale.x >= maxScale.x)
            {
                _isAnimate = false;
                HatsController.Instance.HideHatAfterDead();
                _skullModel.SetActive(false);
                // In endless mode the event is raised only when the player was saved.
                if (Player.Instance.IsPlayerSaved || GameStateManager.Instance.PlayMode != PLAY_MODE.endless)
                {
                    EventManager.Instance.WhileafterPlayerDead();
                }
                // Restores the normal growth rate for the next counter.
                if (_isQuick)
                {
                    _isQuick = false;
                    _speed = STARTING_SPEED;
                }
            }
        }
	}

    void InitSkull()
    {
        _startSkullSize = gameObject.transform.localScale;
        _skullAnimator = this.GetComponent<Animator>();
        // Child object named "F_Skullfinal" must exist, and starts hidden.
        _skullModel = this.transform.Find("F_Skullfinal").gameObject;
        _skullModel.SetActive(false);
    }

    void ShowSkullMission(int nr)
    {
        ShowSkull();
    }

    /// <summary>
    /// Clears the half-scale flag so the next counter can raise its hide event again.
    /// </summary>
    void ShowSkull()
    {
        for (int i = 0; i < 2; i++)
            _SkullLookAtPlayerScripts[i].enabled = true;

        _skullModel.SetActive(true);
        HatsController.Instance.ShowHatInPlay();
        _isHalfOfMaxScale = false;
    }

    /// <summary>
    /// Shows the skull and plays the fly-in only when the model is hidden, so a boost while the
    /// skull is on screen has no effect here.
    /// </summary>
    void ActivateShowSkullAnim()
    {
        if (!_skullModel.activeSelf)
        {
            ShowSkull();
            _isFlying = true;
            _skullAnimator.Play("FlyInFromTop");
        }
    }

    /// <summary>
    /// Bound to WildSkullAppeared, which Evt_SkullFinishedFlyIn raises.
    /// </summary>
    void SkullEndFlyAnimation()
    {
        _isFlying = false;
    }

    void LvlUpSkull()
    {
        if (!_isFlying)
        {
            // Random.Range with ints excludes the upper bound, so this plays SkullHit1 to
            // SkullHit3.
            _skullAnimator.Play("SkullHit"+Random.Range(1,4));
        }
    }

    void PlayShot()
    {
        if (!_isFlying)
        {
            // Picks one of Shoot1 to Shoot6.
            _skullAnimator.Play("Shoot" + Random.Range(1, 7));
        }
    }

    /// <summary>
    /// Delays the laugh and counter start by 0.3 seconds through Invoke.
    /// </summary>
    void PlayerIsDead()
    {
        Invoke("InvokePlayerIsDeadSkullLaugh",0.3f);
    }

    /// <summary>
    /// Starts the growth counter from scale 1 and clears _isFlying, in case the player died during
    /// a fly-in.
    /// </summary>
    void InvokePlayerIsDeadSkullLaugh()
    {
        EventManager.Instance.PlayerIsDeadSkullLaugh();
        for (int i = 0; i < 2; i++)
            _SkullLookAtPlayerScripts[i].enabled=false;
        _skullAnimator.SetBool("isPlayerDead", true);

        EnableCounter(true);
        _isFlying = false;//dla tych ktorzy zginali podczas lotu skulla
    }

    /// <summary>
    /// Stops the counter and resets the scale to 1, so a running growth is cancelled.
    /// </summary>
    private void PlayerIsSaved()
    {
        ShowSkull();
        EnableCounter(false);
        _skullAnimator.SetBool("isPlayerDead", false);
    }

    /// <summary>
    /// Raising WildSkullAppeared also makes RespawnController restart its wave at once.
    /// </summary>
    private void Evt_SkullFinishedFlyIn()
    {
        AudioManager.Instance.Evt_PlayFlyingSkullFinished();
        EventManager.Instance.WildSkullAppeared();
    }

    private void Evt_SkullStartFlyIn()
    {
        AudioManager.Instance.Evt_PlayFlyingSkullStart();
    }

    /// <summary>
    /// Jumps straight into one of two named hat states.
    /// </summary>
    public void ChangeHatAnimation(bool isBold)
    {
        if(isBold)
            _skullAnimator.Play("BoldHat");
        else
            _skullAnimator.Play("NewHat01");
    }

    public void PauseGame()
    {
        _isPause = true;
    }

    public void UnPauseGame()
    {
        _isPause = false;
    }

    /// <summary>
    /// Hides the skull, stops growth, resets the scale to 1 and clears the death flag in the
    /// animator.
    /// </summary>
    void WhileAfterPlayerIsDead()
    {
        _skullModel.SetActive(false);
        EnableCounter(false);
        _skullAnimator.SetBool("isPlayerDead", false);
    }

    /// <summary>
    /// Both starting and stopping reset the scale to 1 and the curve timer to 0.
    /// </summary>
    public void EnableCounter(bool bValue)
    {
        _isAnimate = bValue;
        transform.localScale = Vector3.one;
        _curveTimer = 0;
    }
    
    /// <summary>
    /// Unlike EnableCounter, keeps the current scale and curve timer, and only triples the rate.
    /// </summary>
    public void EnableQuickCounter()
    {
       _isAnimate = true;
       _isQuick = true;
        _speed = 30;
    }

    /// <summary>
    /// Stops growth without resetting the scale, and hides the model.
    /// </summary>
    public void FinishCounter()
    {
        _isAnimate = false;
        _skullModel.SetActive(false);
        if(_isQuick)
        {
            _isQuick = false;
            _speed = STARTING_SPEED;
        }
    }
}
