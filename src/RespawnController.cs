/*
 * Runs the bullet spawner from a pool of 100 bullets. Start builds the pool, sorts the patterns in
 * _LvlTable into difficulty bands, and subscribes to game events. "Ready to start" handlers choose
 * _currentPattern and reset the wave timers. "Start" handlers unpause and set the orbiter's spin
 * from that pattern. While unpaused, Update fires timed waves through ShootBullets and then
 * advances every pooled bullet by hand. Level-up, wild-skull, boost, death and win events switch
 * patterns, restart waves, pause, or shrink and park the bullets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RespawnController :  MonoBehaviourSingleton<RespawnController>
{
 //za ta klase zawdzieczamy nieskonczona ilosc pociskow mozliwych do wystrzelenia za pomoca bardzo malej liczby obiektow na scenie, za to gigantyczna zaleta wplywajaca na optymalizacje gry
    private bool _isPaused = true;                      //boolean sprawdzajacy czy gra jest w stanie pauzy
    [SerializeField]
    private Transform _BulletsParent;                    //transform posrednika pociskow
    [SerializeField]
    private GameObject _BulletPrefab;                    //referencja do pociskow w celu instantiate
	[SerializeField]
	private Orbiting _RespawnOrbiter;
	[SerializeField]
    private ScriptableLvlDesign[] _LvlTable;                                    //tablica zawierajaca liste ScriptableObjectow "lvlDesign"
    /// <summary>
    /// These three tables map a mission number to an index into _LvlTable for the avoid-red,
    /// stay-in-white and stay-in-green modes, looked up by mission in
    /// EventManager_GameModeReadyToStartEvent.
    /// </summary>
    [SerializeField]
    private int[] _LvlTableRed;
    [SerializeField]
    private int[] _LvlTableWhite;
    [SerializeField]
    private int[] _LvlTableGreen;
    /// <summary>
    /// Size must match the 100 instances created in InitializeBulletsPooling, since Update calls
    /// every slot and a null entry would throw.
    /// </summary>
    private BulletController[] listOfAllBullets = new BulletController[100];   //tablica pociskow

    // kolejność cykli
    private const short NUMBER_OF_TRIVIAL_LEVELS = 3;
    /// <summary>
    /// These caps bound how many levels each band lasts, even when more patterns of that difficulty
    /// exist.
    /// </summary>
    private const short NUMBER_OF_EASY_LEVELS    = 10;
    private const short NUMBER_OF_NORMAL_LEVELS  = 10;
    private const short NUMBER_OF_HARD_LEVELS    = 10;
    private const short NUMBER_OF_VHARD_LEVELS   = 10;

    /// <summary>
    /// Each list holds indices into _LvlTable, filled by SetDifficulty; all but TRIVIAL are
    /// reshuffled, so only TRIVIAL plays in table order.
    /// </summary>
    private List<int> LevelsDifficultyTRIVIAL = new List<int>();
    private List<int> LevelsDifficultyEASY    = new List<int>();
    private List<int> LevelsDifficultyNORMAL  = new List<int>();
    private List<int> LevelsDifficultyHARD    = new List<int>();
    private List<int> LevelsDifficultyVHARD   = new List<int>();

    /// <summary>
    /// Makes the ALTERNATING flip happen once per pause gap: set when a flip or wave end happens,
    /// cleared by the next shot.
    /// </summary>
    private bool _bulletsPaused;
    /// <summary>
    /// Seconds into the current wave; negative values delay the first shot, because the first
    /// threshold in ShootBullets is 0.
    /// </summary>
    private float _timerToNextShot; 
    private int _currentBulletCount;                    //numer pocisku ktory jest aktualnie uruchomiony
    private int _patternCount;
    public int _currentPattern;
    /// <summary>
    /// Ring index into the pool; the next bullet fired reuses the oldest one once the index wraps
    /// past 99.
    /// </summary>
    private int _currentBullet;
    /// <summary>
    /// Index into the current pattern's BulletsCount, cycling so each shot can fire a different
    /// number of bullets.
    /// </summary>
    public int _currentBulletCountInWave;
    private Quaternion _StartRotation;
    //units: how many patterns is in equal play mode
    private int _trivialLvlEnd;
    /// <summary>
    /// These ends are cumulative level numbers, so each band starts where the previous one ends.
    /// </summary>
    private int _easyLvlEnd;
    private int _normalLvlEnd;
    private int _hardLvlEnd;
    private int _vhardLvlEnd; 

    /// <summary>
    /// Returns the current pattern's data with no bounds check, so _currentPattern must already be
    /// a valid index.
    /// </summary>
    public ScriptableLvlDesign CurrentPatternLvlTable
    {
        get
        {
            return _LvlTable[_currentPattern];
        }
    }

    public int CurrentPattern
    {
        get
        {
            return _currentPattern;
        }
    }
	
	/// <summary>
	/// InitRespawn runs before any subscription, so the pool and the difficulty bands exist before
	/// any handler can use them.
	/// </summary>
	void Start ()
	{
        InitRespawn();
		EventManager.LvlUpEvent += LvlUpRespawnController;
		EventManager.PlayerIsDeadEvent += PauseRespawnController;
        EventManager.PlayerIsDeadEvent += HideBulletsAfterEndGame;
        EventManager.PlayerIsSavedEvent += PlayerIsSaved;
		EventManager.EndlessStartEvent += EndlessStartRespawnController;
        EventManager.EndlessReadyToStartEvent += EndlessReadyToStartRespawnController;

        // All four ready events share one handler, which tells the modes apart through
        // GameStateManager's PlayMode rather than the event.
        EventManager.PracticeReadyToStartEvent += EventManager_GameModeReadyToStartEvent;
        EventManager.AvoidRedReadyToStartEvent += EventManager_GameModeReadyToStartEvent;
        EventManager.StayInWhiteReadyToStartEvent += EventManager_GameModeReadyToStartEvent;
        EventManager.StayInGreenReadyToStartEvent += EventManager_GameModeReadyToStartEvent;

        // One start handler serves all four modes, because starting only unpauses and applies the
        // spin of the already chosen pattern.
        EventManager.PracticeStartEvent += EventManager_PracticeStartEvent;
        EventManager.AvoidRedStartEvent += EventManager_PracticeStartEvent;
        EventManager.StayInWhiteStartEvent += EventManager_PracticeStartEvent;
        EventManager.StayInGreenStartEvent += EventManager_PracticeStartEvent;

        EventManager.ChallengeStartEvent += DailyChallengeStart;
		EventManager.ChallengeReadyToStartEvent += DailyChallengeReadyToStart;
		EventManager.PauseEvent += PauseRespawnController;
		EventManager.UnPauseEvent += UnPauseRespawnController;
        EventManager.PlayerWonChallengeEvent += HideBulletsAfterEndGame;
        EventManager.PlayerWonPracticeLevelEvent += HideBulletsAfterEndGame;
        EventManager.PlayerWonAvoidRedLevelEvent += HideBulletsAfterEndGame;
        EventManager.PlayerWonStayInWhiteLevelEvent += HideBulletsAfterEndGame;
        EventManager.PlayerWonStayInGreenLevelEvent += HideBulletsAfterEndGame;
        EventManager.PlayerBoostDeactivatedEvent += BoostDeactivated;
        EventManager.PlayerIsBoostedEvent += BoostActivated;
        EventManager.WildSkullAppearedEvent += EventManager_WildSkullAppearedEvent;
         
        // Called last, after every handler is attached.
        EventManager.Instance.ClassWasInitialized(this.name);
	}

    /// <summary>
    /// SetDifficulty must finish before the first level-up, which reads the band ends and lists it
    /// fills.
    /// </summary>
    void InitRespawn()
    {
        InitializeBulletsPooling();
        SetDifficulty();
        _StartRotation=this.transform.rotation;
    }

    /// <summary>
    /// Restarts the wave at once: with timer and count at 0, the first threshold is met on the next
    /// shot check. The in-wave index is left alone.
    /// </summary>
    void EventManager_WildSkullAppearedEvent()
    {
        _timerToNextShot = 0;
        _currentBulletCount = 0;
    }

    /// <summary>
    /// The -2 timer gives two seconds before the first shot; callers that want no delay set the
    /// timer to 0 right after.
    /// </summary>
    void Reset()
    {
        _timerToNextShot = -2;
        _currentBulletCount = 0;
        _currentBulletCountInWave = 0;
    }

    #region Endless Events
    /// <summary>
    /// Relies on EndlessReadyToStartRespawnController having set pattern 0 beforehand.
    /// </summary>
    void EndlessStartRespawnController()
    {
        UnPauseRespawnController();
        _RespawnOrbiter.ChangeRotation(_LvlTable[_currentPattern].SpawnerRotation, _LvlTable[_currentPattern].SpawnerSpeed);
    }

    void EndlessReadyToStartRespawnController()
    {
        _currentPattern = 0; //new pattern to start from
        Reset();
    }
    #endregion
    #region Practice/Mission Events
    void EventManager_PracticeStartEvent()
    {
        UnPauseRespawnController();
        _RespawnOrbiter.ChangeRotation(_LvlTable[_currentPattern].SpawnerRotation, _LvlTable[_currentPattern].SpawnerSpeed);
    }

    /// <summary>
    /// Example: in avoid_red with mission 2, the pattern becomes _LvlTableRed[2]; practice and any
    /// other mode use the mission number itself as the pattern index.
    /// </summary>
    void EventManager_GameModeReadyToStartEvent(int mission)
    {

        switch (GameStateManager.Instance.PlayMode)
        {
            case PLAY_MODE.avoid_red:
                _currentPattern = _LvlTableRed[mission];
                break;
            case PLAY_MODE.stay_in_white:
                _currentPattern = _LvlTableWhite[mission];
                break;
            case PLAY_MODE.stay_in_green:
                _currentPattern = _LvlTableGreen[mission];
                break;
            case PLAY_MODE.practice:
                _currentPattern = mission;
                break;
            default:
                _currentPattern = mission;
                break;
        }

        Reset();
        // Overrides Reset's -2 so mission modes fire without the two-second delay.
        _timerToNextShot = 0;
    }
    #endregion
    #region Challenge Events
    void DailyChallengeStart()
    {
        UnPauseRespawnController();
        _RespawnOrbiter.ChangeRotation(_LvlTable[_currentPattern].SpawnerRotation, _LvlTable[_currentPattern].SpawnerSpeed);                 
    }

    void DailyChallengeReadyToStart()
    {
        // The day's pattern index comes from DataController and must be valid for _LvlTable.
        _currentPattern = DataController.Instance.GetTodayPatternForChallenge();
        Reset();
        _timerToNextShot = 0;
    }
    #endregion

    #region EndGame Enum
    /// <summary>
    /// Restores the start rotation so a new game spins from the same orientation. The 0.4 s delay
    /// and 3 fixed steps per shrink step make this fade slower than the level-up fade.
    /// </summary>
    void HideBulletsAfterEndGame()
    {
        PauseRespawnController(); 
        transform.rotation = _StartRotation;
        _timerToNextShot = -0.35f;
        StartCoroutine(HideBulletsCoroutine(0.4f, 3));
    }

    private void PlayerIsSaved()
    {
        UnPauseRespawnController();
    }
    #endregion
    #region Skulls Event
    /// <summary>
    /// Shooting stops here; BoostDeactivated does nothing, so it resumes only when another handler
    /// in this class unpauses, such as a start event or PlayerIsSaved.
    /// </summary>
    void BoostActivated()
    {
        PauseRespawnController();
    }

    void BoostDeactivated()
    {
    }
    #endregion

    /// <summary>
    /// Picks the next pattern from the band that contains the level, reshuffles the next band when
    /// this band ends, then clears the screen and applies the new spin.
    /// </summary>
    void LvlUpRespawnController()                   
    {
        _currentBulletCount = 0;
        _currentBulletCountInWave = 0;
        int Lvl = GameStateManager.Instance.Lvl;

        #region NEW
        // Example: 3 trivial, 12 easy and 4 normal patterns give band ends 3, 13 and 17. Level 5
        // falls in the easy band and takes LevelsDifficultyEASY[5 - 3].
        if (_trivialLvlEnd > Lvl)
        {//first n lvls
            _currentPattern = LevelsDifficultyTRIVIAL[Lvl];
        }
        else if (_easyLvlEnd > Lvl)
        {
            _currentPattern = LevelsDifficultyEASY[Lvl - _trivialLvlEnd];
        }
        else if (_normalLvlEnd > Lvl)
        {
            _currentPattern = LevelsDifficultyNORMAL[Lvl - _easyLvlEnd];
        }
        else if (_hardLvlEnd > Lvl)
        {
            _currentPattern = LevelsDifficultyHARD[Lvl - _normalLvlEnd];
        }
        else if (_vhardLvlEnd > Lvl)
        {
            _currentPattern = LevelsDifficultyVHARD[Lvl - _hardLvlEnd];
        }
        else
        {
            // Past the last band, any index in _LvlTable can come up, including patterns with no
            // band.
            _currentPattern = UnityEngine.Random.Range(0, _LvlTable.Length); //easiest level after some time be harder as heck
        }

        // The band's last level reshuffles the next band, so it starts in a fresh order; with the
        // ends above, level 12 reshuffles NORMAL before level 13 uses NORMAL[0].
        if (Lvl == (_trivialLvlEnd - 1))
        {//NEXT lvl will be on EASY
            GenerateLvlsOrderFromNumbersArray(DifficultyLevel.EASY);
        }
        else if (Lvl == (_easyLvlEnd - 1))
        {//NEXT lvl will be on NORMAL
            GenerateLvlsOrderFromNumbersArray(DifficultyLevel.NORMAL);
        }
        else if (Lvl == (_normalLvlEnd - 1))
        {//NEXT lvl will be on HARD
            GenerateLvlsOrderFromNumbersArray(DifficultyLevel.HARD);
        }
        else if (Lvl == (_hardLvlEnd - 1))
        {//NEXT lvl will be on VHARD
            GenerateLvlsOrderFromNumbersArray(DifficultyLevel.VHARD);
        }
        #endregion

        // Gives half a second of quiet before the new pattern's first shot.
        _timerToNextShot = -0.5f;
        // No delay and one fixed step per shrink step, so old bullets vanish in 11 fixed updates.
        StartCoroutine(HideBulletsCoroutine(0f, 1));
        _RespawnOrbiter.ChangeRotation(_LvlTable[_currentPattern].SpawnerRotation, _LvlTable[_currentPattern].SpawnerSpeed);
        
    }

    /// <summary>
    /// TRIVIAL and UNUSED fall through to default, so those lists are never reshuffled.
    /// </summary>
    public void GenerateLvlsOrderFromNumbersArray(DifficultyLevel dDifficultyLevel)
    {
        switch (dDifficultyLevel)
        {
            case DifficultyLevel.EASY:
                LevelsDifficultyEASY.FisherYatesCardDeckShuffle();
                break;
            case DifficultyLevel.NORMAL:
                LevelsDifficultyNORMAL.FisherYatesCardDeckShuffle();
                break;
            case DifficultyLevel.HARD:
                LevelsDifficultyHARD.FisherYatesCardDeckShuffle();
                break;
            case DifficultyLevel.VHARD:
                LevelsDifficultyVHARD.FisherYatesCardDeckShuffle();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops both shooting and the per-bullet updates in Update, which freezes bullets in place.
    /// </summary>
    public void PauseRespawnController()
    {
        _isPaused = true;
    }

    public void UnPauseRespawnController()
    {
        _isPaused = false;
    }

    /// <summary>
    /// All 100 bullets start parked 500 units to the left of the spawner; HideBulletsCoroutine
    /// later returns hidden bullets to that same spot.
    /// </summary>
    void InitializeBulletsPooling()                     //obiekty startowe skrajnie ze wszystkim na false, aktywacja tylko kilku przy spawnowaniu
    {
        for (int i = 0; i < 100; i++)
        {
            GameObject bulletObject = Instantiate(_BulletPrefab,transform.position+Vector3.left*500,Quaternion.identity);
            bulletObject.transform.SetParent(_BulletsParent);
            listOfAllBullets[i] = bulletObject.GetComponent<BulletController>();
        }
    }

    /// <summary>
    /// Sorts pattern indices into lists by their DifficultyLevel; UNUSED ones join no list.
    /// </summary>
    public void SetDifficulty()
    {
        for (int i = 0; i < _LvlTable.Length;i++)
        {
            switch( _LvlTable[i].DifficultyLevel)
            {
                case DifficultyLevel.UNUSED:  //that wont show up i hope
                    break;
                case DifficultyLevel.TRIVIAL :
                    LevelsDifficultyTRIVIAL.Add(i);
                    break;
                case DifficultyLevel.EASY :
                    LevelsDifficultyEASY.Add(i);
                    break;
                case DifficultyLevel.NORMAL :
                    LevelsDifficultyNORMAL.Add(i);
                    break;
                case DifficultyLevel.HARD :
                    LevelsDifficultyHARD.Add(i);
                    break;
                case DifficultyLevel.VHARD :
                    LevelsDifficultyVHARD.Add(i);
                    break;
                default:
                    break;
            }
        }
        // Example: 5 trivial patterns cap the band at 3 levels; then 4 easy patterns give an easy
        // end of 3 + 4 = 7.
        if (LevelsDifficultyTRIVIAL.Count <= NUMBER_OF_TRIVIAL_LEVELS)
        {
            _trivialLvlEnd = LevelsDifficultyTRIVIAL.Count;
        }
        else _trivialLvlEnd = NUMBER_OF_TRIVIAL_LEVELS;

        if (LevelsDifficultyEASY.Count <= NUMBER_OF_EASY_LEVELS)
        {//if there is less levels than
            _easyLvlEnd = LevelsDifficultyEASY.Count + _trivialLvlEnd;
        }
        else _easyLvlEnd = NUMBER_OF_EASY_LEVELS + _trivialLvlEnd;

        if (LevelsDifficultyNORMAL.Count <= NUMBER_OF_NORMAL_LEVELS)
        {
            _normalLvlEnd = LevelsDifficultyNORMAL.Count + _easyLvlEnd;
        }
        else _normalLvlEnd = NUMBER_OF_NORMAL_LEVELS + _easyLvlEnd;

        if (LevelsDifficultyHARD.Count <= NUMBER_OF_HARD_LEVELS)
        {
            _hardLvlEnd = LevelsDifficultyHARD.Count + _normalLvlEnd;
        }
        else _hardLvlEnd = NUMBER_OF_HARD_LEVELS + _normalLvlEnd;

        if (LevelsDifficultyVHARD.Count <= NUMBER_OF_VHARD_LEVELS)
        {
            _vhardLvlEnd = LevelsDifficultyVHARD.Count + _hardLvlEnd;
        }
        else _vhardLvlEnd = NUMBER_OF_VHARD_LEVELS + _hardLvlEnd;

        GenerateLvlsOrderFromNumbersArray();
    }

    /// <summary>
    /// Shuffles the four lists that get reshuffled; TRIVIAL keeps table order.
    /// </summary>
    public void GenerateLvlsOrderFromNumbersArray()
    {
        LevelsDifficultyEASY.FisherYatesCardDeckShuffle();
        LevelsDifficultyNORMAL.FisherYatesCardDeckShuffle();
        LevelsDifficultyHARD.FisherYatesCardDeckShuffle();
        LevelsDifficultyVHARD.FisherYatesCardDeckShuffle();
    }

    /// <summary>
    /// Bullets are moved only here through UpdateArtificial, so pausing also freezes bullets that
    /// are already flying.
    /// </summary>
    void Update ()
    {
        if (!_isPaused)
        {
            ShootBullets();
            for (int i = 0; i < listOfAllBullets.Length; i++)  
            {
                listOfAllBullets[i].UpdateArtificial();
            }
        }
	}


    /// <summary>
    /// Splits each wave into BulletsInWave + PauseInWave equal slots: bullets fire in the first
    /// slots, and the rest is a quiet gap. At most one shot fires per frame.
    /// </summary>
    void ShootBullets()
    {
        _timerToNextShot += Time.deltaTime;
        if (_timerToNextShot <= _LvlTable[_currentPattern].WaveTime)
        {
            // Example: with WaveTime 2, BulletsInWave 6 and PauseInWave 2, shots fire at 0, 0.25,
            // … 1.25 s; from 1.5 to 2 s nothing fires.
            if (_timerToNextShot >= (_LvlTable[_currentPattern].WaveTime * _currentBulletCount) /
                (_LvlTable[_currentPattern].BulletsInWave + _LvlTable[_currentPattern].PauseInWave))      //pocisk wystrzela sie gdy przez ten warunek przejdzie
            {
                if (_currentBulletCount < _LvlTable[_currentPattern].BulletsInWave)
                {
                    _bulletsPaused = false;
                    _currentBulletCount++;
                    // A shot entry of 0 fires nothing and raises no ShotMain, and the loop below
                    // never divides by it.
                    if (_LvlTable[_currentPattern].BulletsCount[_currentBulletCountInWave] > 0)
                        EventManager.Instance.ShotMain();
                    for (int i = 0; i < _LvlTable[_currentPattern].BulletsCount[_currentBulletCountInWave]; i++)           //petla odpowiadajaca za to ile pociskow ma sie pojawic w 1 momencie
                    {
                        BulletController bullet = listOfAllBullets[_currentBullet];                                                //pobieramy i aktywujemy obiekt z tablicy pociskow na odpowiednim indexie                                    
                        bullet.gameObject.transform.position = this.transform.position;                                            //przypisujemy do niego cala informacje o tym jak ma sie zachowywac ( parametry startowe )
                        bullet.gameObject.transform.rotation = this.transform.rotation;
                        // Spreads the shot's bullets evenly around the spawner's up axis; 360 /
                        // count is integer division, so 8 bullets sit 45 degrees apart.
                        bullet.gameObject.transform.Rotate(new Vector3(0, i * (360 / _LvlTable[_currentPattern].BulletsCount[_currentBulletCountInWave]), 0));
                        bullet.UpdateStart();

                        bullet.gameObject.transform.localScale = Vector3.one * _LvlTable[_currentPattern].Size;
                        bullet.Init(_LvlTable[_currentPattern].PulsingPower, _LvlTable[_currentPattern].PulsingSpeed, _LvlTable[_currentPattern].ChangeDirSpeed, _LvlTable[_currentPattern].ChangeDirAngle, _LvlTable[_currentPattern].BulletSpeed, _LvlTable[_currentPattern].AccelerationPower);
                        // Wrapping reuses bullets in order, so more than 100 live bullets recycle
                        // the oldest ones.
                        _currentBullet++;
                        if (_currentBullet == listOfAllBullets.Length)
                        {
                            _currentBullet = 0;
                        }
                    }
                    _currentBulletCountInWave++;
                    if (_currentBulletCountInWave == _LvlTable[_currentPattern].BulletsCount.Length)
                    {
                        _currentBulletCountInWave = 0;
                    }
                }
                else if (_LvlTable[_currentPattern].SpawnerRotation == RotationType.ALTERNATING && !_bulletsPaused)
                {
                    // Flips the orbiter's direction once during the quiet gap of an ALTERNATING
                    // pattern.
                    _bulletsPaused = true;
                    _RespawnOrbiter.Alternator = !_RespawnOrbiter.Alternator;
                }
            }
        }
        else
        {
            // After WaveTime, starts the next wave; the in-wave index carries over, so the
            // BulletsCount sequence keeps going across waves.
            _bulletsPaused = true;
            _timerToNextShot = 0;
            _currentBulletCount = 0;
        }
    }

    /// <summary>
    /// Shrinks the bullets that are on screen over 11 steps, then parks them off screen.
    /// </summary>
    IEnumerator HideBulletsCoroutine(float timeDelay,int TimeMultiply)
    {
        if (timeDelay != 0)
        {
            yield return new WaitForSeconds(timeDelay);
        }
        // The list is taken once, after the delay, so bullets that come on screen later are not
        // shrunk.
        List<BulletController> onScreenBullets = new List<BulletController>();
        for(int i=0;i<listOfAllBullets.Length;i++)
        {
            if (listOfAllBullets[i].IsOnScreen)
                onScreenBullets.Add(listOfAllBullets[i]);
        }
        // Each step lerps from the current scale with factor 0, 0.1, … 1.0, so scale reaches
        // exactly zero at the last step.
        for (int k=0;k<11;k++)
        {
            for (int i = 0; i < onScreenBullets.Count; i++)
            {
                if (onScreenBullets[i] != null)
                    onScreenBullets[i].transform.localScale =Vector3.Lerp(onScreenBullets[i].transform.localScale, Vector3.zero,k*0.1f);
            }
            // Each step waits TimeMultiply fixed updates, which sets the fade length.
            for(int f=0;f< TimeMultiply;f++)
                yield return new WaitForFixedUpdate();
        }
        // Parks bullets at the same spot used when the pool is built.
        for (int i = 0; i < onScreenBullets.Count; i++)
        {
            if (onScreenBullets[i] != null)
                onScreenBullets[i].transform.position = this.transform.position + Vector3.left*500;
        }
    }
}
