/*
 * Keeps the player's saved progress and settings in memory and writes them to one binary file
 * under the persistent data path. Start sizes the hat and level arrays, loads the file over them,
 * counts owned hats and subscribes to reward events. After that, the setters change fields and
 * then rewrite the whole file through SaveData. SaveData copies the fields into a PlayerData
 * object and serializes it, and LoadData reads one back through PlayerDataBinder. When the file is
 * missing or unreadable, ResetData fills in defaults and saves them, while getters return
 * in-memory values without touching the file.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class DataController : MonoBehaviourSingleton<DataController>
{
    /// <summary>
    /// Cached count of true entries in _hatsHaved. It is set from GetAcquiredHatAmount after
    /// loading and raised by one in SetGotedHatInTableToTrue only when a hat changes from not owned
    /// to owned.
    /// </summary>
    private short _AcquiredHatsAmount;

    #region Empty Class implementation

    /// <summary>
    /// One flag per level of each play mode, true once that level is finished. Lengths come from
    /// GameStateManager level counts, and the arrays stay null until Start allocates them.
    /// </summary>
    private bool[] _practiceLevelsFinishedArray = null;
    private bool[] _avoidRedLevelsFinishedArray = null;
    private bool[] _stayInWhiteLevelsFinishedArray = null;
    private bool[] _stayInGreenLevelsFinishedArray = null;

    /// <summary>
    /// Set by the won-all event handlers, each of which also grants that mode's hat; read back
    /// through GetWonAllLevelsInGameMode.
    /// </summary>
    private bool _wonAllAvoidRedLevels;
    private bool _wonAllStayInWhiteLevels;
    private bool _wonAllStayInGreenLevels;
    private bool _wonAllPracticeLevels;

    private int _diamondAmount;
    /// <summary>
    /// Appended to Application.persistentDataPath to form the save file path used by both SaveData
    /// and LoadData.
    /// </summary>
    private const string DATA_LOCATION = "/muertedash_data.dat";

    private bool _isGameWasStarted;

    private int _giftCounter;

    private bool _wasAskingAboutNotify;
    private bool _playerWantNotify;

    private bool _isTutorialEnded;
    private bool _interstitialAdsEnabled;
    private int _rateUsOverflowCounter;
    private bool _playerVotedInStore;

    private int _highScore;

    /// <summary>
    /// Six slots indexed directly by SetFreeGiftTime and GetFreeGiftTime, so an index outside 0 to
    /// 5 throws.
    /// </summary>
    private int[] _freeGiftTime = new int[6];
    /// <summary>
    /// Year, month, day, hour, minute and second, in that order, as written by SetLastVisit and
    /// rebuilt by GetLastVisit; a zero year means no visit is stored.
    /// </summary>
    private int[] _lastVisit = new int[6];
    /// <summary>
    /// Year, month and day exactly as passed to SetFirstVisit; GetFirstVisit returns one entry by
    /// index.
    /// </summary>
    private int[] _firstVisit = new int[3];

    private bool _IsChallengeCompletedToday;
    private int _todayChallenge;
    private int _todayPatternForChallenge;

    /// <summary>
    /// Decides which fields ResetData clears and is inverted by each ResetData call; it is saved
    /// and loaded with the rest of the data.
    /// </summary>
    private bool _wasResetOnce;

    private bool _haveNoAds;

    private bool _was100diamondsPopapWasShown;

    private int _updateCounter;

    private bool _haveAllHatsFormCurtainPanel = false;

    /// <summary>
    /// Ownership per hat index, 66 entries. Start and ResetData set index 0 to owned, so fresh data
    /// begins with one hat.
    /// </summary>
    private bool[] _hatsHaved = null;
    /// <summary>
    /// Store price text per hat index, empty until SetHatPrice fills it.
    /// </summary>
    private string[] _hatsPrices = null;
    private string _noAdsPrice;
    private int _currentHat;
    private bool _isPricesWasLoad;
    /// <summary>
    /// Starts as a single space, the same value ResetData restores.
    /// </summary>
    private string _isoCode = " ";

    public short AcquiredHatsAmount
    {
        get
        {
            return _AcquiredHatsAmount;
        }
    }

    /// <summary>
    /// The arrays must exist before LoadData, because its copy loops run over the current array
    /// lengths. Loaded entries overwrite these defaults, and slots the save file lacks keep them.
    /// </summary>
    private void Start()
    {
        _hatsHaved = new bool[66];
        _hatsPrices = new string[66];

        for (int i = 0; i < _hatsHaved.Length; i++)
        {
            _hatsHaved[i] = false;
        }

        _hatsHaved[0] = true;

        for (int i = 0; i < _hatsPrices.Length; i++)
        {
            _hatsPrices[i] = string.Empty;
        }

        // Level counts come from GameStateManager.Instance, so that instance must already exist
        // when this Start runs.
        _practiceLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.practice)];

        for (int i = 0; i < _practiceLevelsFinishedArray.Length; i++)
        {
            _practiceLevelsFinishedArray[i] = false;
        }

        _avoidRedLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.avoid_red)];

        for (int i = 0; i < _avoidRedLevelsFinishedArray.Length; i++)
        {
            _avoidRedLevelsFinishedArray[i] = false;
        }

        _stayInWhiteLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_white)];

        for (int i = 0; i < _stayInWhiteLevelsFinishedArray.Length; i++)
        {
            _stayInWhiteLevelsFinishedArray[i] = false;
        }

        _stayInGreenLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_green)];

        for (int i = 0; i < _stayInGreenLevelsFinishedArray.Length; i++)
        {
            _stayInGreenLevelsFinishedArray[i] = false;
        }

        LoadData();

        // Counted after loading so the cached total matches the stored table; with fresh data only
        // hat 0 is owned, giving 1.
        _AcquiredHatsAmount = GetAcquiredHatAmount();

        // The reward handlers each set a flag, grant a hat and save, so they are hooked only after
        // the arrays and the loaded state exist.
        EventManager.PurchaseWasCompletedEvent += SetNoAdsToTrue;
        EventManager.PlayerWonAllPracticeLvlsEvent += SetWonAllPracticeLevelsToTrue;
        EventManager.PlayerWonAllAvoidRedLvlsEvent += SetWonAllAvoidRedLevelsToTrue;
        EventManager.PlayerWonAllStayInWhiteLvlsEvent += SetWonAllStayInWhiteLevelsToTrue;
        EventManager.PlayerWonAllStayInGreenLvlsEvent += SetWonAllStayInGreenLevelsToTrue;
        // Announced last, after loading and subscribing, using this object's name.
        EventManager.Instance.ClassWasInitialized(this.name);
    }

    #region Setters

    public void SetHaveAllHatsFormCurtainPanelToTrue()
    {
        _haveAllHatsFormCurtainPanel = true;
        SaveData();
    }

    public void SetUpdateCounter(int updateCounter)
    {
        _updateCounter = updateCounter;
        SaveData();
    }

    public void SetWas100diamondsPopapWasShownToTrue()
    {
        _was100diamondsPopapWasShown = true;
        SaveData();
    }
    /// <summary>
    /// Runs on a completed purchase. Besides setting the no-ads flag it grants hat index 1, which
    /// saves only if that hat was new, and then saves again.
    /// </summary>
    private void SetNoAdsToTrue()
    {
        _haveNoAds = true;
        SetGotedHatInTableToTrue(1);
        SaveData();
    }

    /// <summary>
    /// Each won-all handler marks its mode and grants the hat index that GameStateManager holds for
    /// that mode.
    /// </summary>
    private void SetWonAllPracticeLevelsToTrue()
    {
        _wonAllPracticeLevels = true;
        SetGotedHatInTableToTrue(GameStateManager.PRACTICE_HAT);
        SaveData();
    }

    private void SetWonAllAvoidRedLevelsToTrue()
    {
        _wonAllAvoidRedLevels = true;
        SetGotedHatInTableToTrue(GameStateManager.AVOID_RED_HAT);
        SaveData();
    }

    private void SetWonAllStayInWhiteLevelsToTrue()
    {
        _wonAllStayInWhiteLevels = true;
        SetGotedHatInTableToTrue(GameStateManager.STAY_IN_WHITE_HAT);
        SaveData();
    }

    private void SetWonAllStayInGreenLevelsToTrue()
    {
        _wonAllStayInGreenLevels = true;
        SetGotedHatInTableToTrue(GameStateManager.STAY_IN_GREEN_HAT);
        SaveData();
    }

    public void SetTodayPatternForChallenge(int _whatPattern)
    {
        _todayPatternForChallenge = _whatPattern;
        SaveData();
    }

    public void SetTodayChallenge(int _what)
    {
        _todayChallenge = _what;
        SaveData();
    }

    public void SetIsChallengeCompleted(bool isCompleted)
    {
        _IsChallengeCompletedToday = isCompleted;
        SaveData();
    }

    /// <summary>
    /// Stores the three numbers as given, with no check that they form a valid date.
    /// </summary>
    public void SetFirstVisit(int year, int month, int day)
    {
        _firstVisit[0] = year;
        _firstVisit[1] = month;
        _firstVisit[2] = day;

        SaveData();
    }

    /// <summary>
    /// Splits the date into six ints so the save file holds only a plain array; seconds are kept
    /// but milliseconds are lost.
    /// </summary>
    public void SetLastVisit(DateTime _date)
    {
        _lastVisit[0] = _date.Year;
        _lastVisit[1] = _date.Month;
        _lastVisit[2] = _date.Day;
        _lastVisit[3] = _date.Hour;
        _lastVisit[4] = _date.Minute;
        _lastVisit[5] = _date.Second;
        SaveData();
    }

    /// <summary>
    /// what indexes the six-slot array directly, so a value outside 0 to 5 throws before anything
    /// is saved.
    /// </summary>
    public void SetFreeGiftTime(int what, int val)
    {
        _freeGiftTime[what] = val;
        SaveData();
    }

    public void SetHighScore(int hs)
    {
        _highScore = hs;
        SaveData();
    }

    public void SetTutorialToFinish()
    {
        _isTutorialEnded = true;
        SaveData();
    }

    public void SetWasAskingAboutNotify(bool wasAsking)
    {
        _wasAskingAboutNotify = wasAsking;
        SaveData();
    }

    public void SetPlayerWantNotify(bool want)
    {
        _playerWantNotify = want;
        SaveData();
    }

    public void SetGameWasStartedToTrue()
    {
        _isGameWasStarted = true;
        SaveData();
    }

    public void SetIsoCode(string isoCode)
    {
        _isoCode = isoCode;
        SaveData();
    }

    public void SetHatPrice(int nr, string price)
    {
        _hatsPrices[nr] = price;
        SaveData();
    }

    public void SetDiamondAmount(int diamondAmount)
    {
        _diamondAmount = diamondAmount;
        SaveData();
    }

    public void SetCurrentHat(int hatNr)
    {
        _currentHat = hatNr;
        SaveData();
    }

    public void SetInterstitialAdsEnabled()
    {
        _interstitialAdsEnabled = true;
        SaveData();
    }

    public void SetRateUsOverflowCounter(int currentValue)
    {
        _rateUsOverflowCounter = currentValue;
        SaveData();
    }

    public void SetPlayerVotedInStore(bool voted)
    {
        _playerVotedInStore = voted;
        SaveData();
    }

    /// <summary>
    /// Marks level nr of the chosen mode finished, and nr must lie within that mode's array. A mode
    /// outside the four leaves every array unchanged but still saves.
    /// </summary>
    public void SetFinishedLevelInGameMode(int nr, PLAY_MODE whatMode)
    {
        if (whatMode == PLAY_MODE.practice)
        {
            _practiceLevelsFinishedArray[nr] = true;
        }
        else if (whatMode == PLAY_MODE.avoid_red)
        {
            _avoidRedLevelsFinishedArray[nr] = true;
        }
        else if (whatMode == PLAY_MODE.stay_in_white)
        {
            _stayInWhiteLevelsFinishedArray[nr] = true;
        }
        else if (whatMode == PLAY_MODE.stay_in_green)
        {
            _stayInGreenLevelsFinishedArray[nr] = true;
        }
        SaveData();
    }

    /// <summary>
    /// Saves first, then passes the same price text to the shop, so ShopController.instance must
    /// exist when this is called.
    /// </summary>
    public void SetNoAdsPrice(string price)
    {
        _noAdsPrice = price;
        SaveData();

        ShopController.instance.SetPriceToNoAds(price);
    }

    public void SetPricesToTrue()
    {
        _isPricesWasLoad = true;
        SaveData();
    }

    /// <summary>
    /// Only a newly owned hat changes the count and saves, and calling again for an owned hat does
    /// nothing. For example, with hats 0 and 1 owned, granting 5 sets the count to 3, and granting
    /// 5 again leaves it at 3.
    /// </summary>
    public void SetGotedHatInTableToTrue(int nr)
    {
        if (!_hatsHaved[nr])
        {
            _hatsHaved[nr] = true;
            _AcquiredHatsAmount++;
            SaveData();
        }

    }

    #endregion

    #region Getters

    public bool GetWas100diamondsPopapWasShown()
    {
        return _was100diamondsPopapWasShown;
    }

    public bool GetHaveNoAds()
    {
        return _haveNoAds;
    }

    /// <summary>
    /// Any mode outside the four returns false.
    /// </summary>
    public bool GetWonAllLevelsInGameMode(PLAY_MODE whatMode)
    {
        if (whatMode == PLAY_MODE.practice)
        {
            return _wonAllPracticeLevels;
        }
        else if (whatMode == PLAY_MODE.avoid_red)
        {
            return _wonAllAvoidRedLevels;
        }
        else if (whatMode == PLAY_MODE.stay_in_white)
        {
            return _wonAllStayInWhiteLevels;
        }
        else if (whatMode == PLAY_MODE.stay_in_green)
        {
            return _wonAllStayInGreenLevels;
        }
        return false;
    }

    public bool IfGameWasStarted()
    {
        return _isGameWasStarted;
    }

    public string GetIsoCode()
    {
        return _isoCode;
    }

    /// <summary>
    /// Changes state and saves even though it sits among the getters.
    /// </summary>
    public void IncrementGiftCounter()
    {
        _giftCounter++;
        SaveData();
    }

    public int GetDiamondAmount()
    {
        return _diamondAmount;
    }

    public int GetCurrentHat()
    {
        return _currentHat;
    }

    public bool GetGotedHatFromTable(int nr)
    {
        return _hatsHaved[nr];
    }

    /// <summary>
    /// Returns the field itself, not a copy. Changes made by the caller alter the table in memory,
    /// reach the file only with the next save and leave the cached hat count as it was.
    /// </summary>
    public bool[] GetBoolTable()
    {
        return _hatsHaved;
    }

    /// <summary>
    /// Also returns the live array, or null for a mode outside the four.
    /// </summary>
    public bool[] GetPlayModeLevelsFinishedArray(PLAY_MODE whatMode)
    {
        if (whatMode == PLAY_MODE.practice)
        {
            return _practiceLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.avoid_red)
        {
            return _avoidRedLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.stay_in_white)
        {
            return _stayInWhiteLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.stay_in_green)
        {
            return _stayInGreenLevelsFinishedArray;
        }
        return null;
    }

    public int GetGiftCounter()
    {
        return _giftCounter;
    }

    public string GetHatPrice(int nr)
    {
        return _hatsPrices[nr];
    }

    public bool IfPricesWasSetUp()
    {
        return _isPricesWasLoad;
    }

    public bool GetWasAskingAboutNotify()
    {
        return _wasAskingAboutNotify;
    }

    public bool GetPlayerWantNotify()
    {
        return _playerWantNotify;
    }

    public bool GetIsTutorialEnded()
    {
        return _isTutorialEnded;
    }

    public int GetHighScore()
    {
        return _highScore;
    }

    public int GetFreeGiftTime(int what)
    {
        return _freeGiftTime[what];
    }

    public bool GetInterstitialAdsEnabled()
    {
        return _interstitialAdsEnabled;
    }

    public int GetRateUsOverflowCounter()
    {
        return _rateUsOverflowCounter;
    }

    public bool GetPlayerVotedInStore()
    {
        return _playerVotedInStore;
    }

    public string GetNoAdsPrice()
    {
        return _noAdsPrice;
    }

    /// <summary>
    /// A zero year marks that no visit was stored, since DateTime cannot be built with year 0;
    /// MinValue is returned instead in that case.
    /// </summary>
    public DateTime GetLastVisit()
    {
        if (_lastVisit[0] != 0)
        {
            DateTime _date = new DateTime(_lastVisit[0], _lastVisit[1], _lastVisit[2], _lastVisit[3], _lastVisit[4], _lastVisit[5]);
            return _date;
        }
        else
        {
            return DateTime.MinValue;
        }
    }

    public int GetFirstVisit(int what)
    {
        return _firstVisit[what];
    }

    public int GetTodayChallenge()
    {
        return _todayChallenge;
    }

    public bool GetIsChallengeCompletedToday()
    {
        return _IsChallengeCompletedToday;
    }

    public int GetTodayPatternForChallenge()
    {
        return _todayPatternForChallenge;
    }

    public int GetUpdateCounter()
    {
        return _updateCounter;
    }

    public bool GetHaveAllHatsFormCurtainPanel()
    {
        return _haveAllHatsFormCurtainPanel;
    }

    /// <summary>
    /// Counts owned entries on each call, so ResetData's defaults give 1 because only index 0 is
    /// owned. The result is a short, the same type as the cached count.
    /// </summary>
    public short GetAcquiredHatAmount()
    {
        short hats = 0;

        foreach (var hat in _hatsHaved)
        {
            if (hat)
            {
                hats++;
            }
        }

        return hats;
    }

    /// <summary>
    /// Counts true flags in the practice array; the three methods below do the same for the other
    /// modes.
    /// </summary>
    private int GetAcquiredFinishedPracticeLevelsAmount()
    {
        int levels = 0;

        foreach (var lvl in _practiceLevelsFinishedArray)
        {
            if (lvl)
            {
                levels++;
            }
        }

        return levels;
    }

    private int GetAcquiredFinishedAvoidRedLevelsAmount()
    {
        int levels = 0;

        foreach (var lvl in _avoidRedLevelsFinishedArray)
        {
            if (lvl)
            {
                levels++;
            }
        }

        return levels;
    }

    private int GetAcquiredFinishedStayInWhiteLevelsAmount()
    {
        int levels = 0;

        foreach (var lvl in _stayInWhiteLevelsFinishedArray)
        {
            if (lvl)
            {
                levels++;
            }
        }

        return levels;
    }

    private int GetAcquiredFinishedStayInGreenLevelsAmount()
    {
        int levels = 0;

        foreach (var lvl in _stayInGreenLevelsFinishedArray)
        {
            if (lvl)
            {
                levels++;
            }
        }

        return levels;
    }

    /// <summary>
    /// Picks the mode's array and counts its true flags. For a mode outside the four, the
    /// one-element placeholder stays and is all false, so the result is 0; practice flags true,
    /// false, true give 2.
    /// </summary>
    public int GetAcquiredFinishedGameModeLevelsAmount(PLAY_MODE whatMode)
    {
        bool[] arrayOfPlayMode = new bool[1];

        if (whatMode == PLAY_MODE.practice)
        {
            arrayOfPlayMode = _practiceLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.avoid_red)
        {
            arrayOfPlayMode = _avoidRedLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.stay_in_white)
        {
            arrayOfPlayMode = _stayInWhiteLevelsFinishedArray;
        }
        else if (whatMode == PLAY_MODE.stay_in_green)
        {
            arrayOfPlayMode = _stayInGreenLevelsFinishedArray;
        }

        int levels = 0;

        foreach (var lvl in arrayOfPlayMode)
        {
            if (lvl)
            {
                levels++;
            }
        }

        return levels;
    }

    #endregion
    #endregion

    #region Save/Load Methods
    /// <summary>
    /// Writes a full snapshot on every call. File.Create replaces any existing file, so the file
    /// holds only the latest PlayerData written.
    /// </summary>
    private void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + DATA_LOCATION);

        PlayerData data = new PlayerData();

        data.WasResetOnce = _wasResetOnce;

        data.IsoCode = _isoCode;

        data.IsPricesWasLoad = _isPricesWasLoad;

        data.CurrentHat = _currentHat;

        data.DiamondAmount = _diamondAmount;

        data.IsGameWasStarted = _isGameWasStarted;

        data.GiftCounter = _giftCounter;

        data.WasAskingAboutNotify = _wasAskingAboutNotify;
        data.PlayerWantNotify = _playerWantNotify;

        data.IsTutorialEnded = _isTutorialEnded;

        data.HighScore = _highScore;

        data.Hats = new bool[63];
        data.InterstitialAdsEnabled = _interstitialAdsEnabled;

        data.RateUsOverflowCounter = _rateUsOverflowCounter;
        data.PlayerVotedInStore = _playerVotedInStore;

        data.FreeGiftTime = new int[6];
        for (int i = 0; i < data.FreeGiftTime.Length; i++)
        {
            data.FreeGiftTime[i] = _freeGiftTime[i];
        }

        data.LastVisit = new int[6];
        for (int i = 0; i < data.LastVisit.Length; i++)
        {
            data.LastVisit[i] = _lastVisit[i];
        }

        data.FirstVisit = new int[3];
        for (int i = 0; i < data.FirstVisit.Length; i++)
        {
            data.FirstVisit[i] = _firstVisit[i];
        }

        data.TodayChallenge = _todayChallenge;
        data.TodayPatterForChallenge = _todayPatternForChallenge;
        data.IsChallengeCompletedToday = _IsChallengeCompletedToday;

        // Saved level arrays take their lengths from the current GameStateManager counts, not from
        // the in-memory arrays, and copy from those arrays index by index.
        data.PracticeLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.practice)];
        data.AvoidRedLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.avoid_red)];
        data.StayInWhiteLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_white)];
        data.StayInGreenLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_green)];

        for (int i = 0; i < data.PracticeLevelsFinishedArray.Length; i++)
        {
            data.PracticeLevelsFinishedArray[i] = _practiceLevelsFinishedArray[i];
        }

        for (int i = 0; i < data.AvoidRedLevelsFinishedArray.Length; i++)
        {
            data.AvoidRedLevelsFinishedArray[i] = _avoidRedLevelsFinishedArray[i];
        }

        for (int i = 0; i < data.StayInWhiteLevelsFinishedArray.Length; i++)
        {
            data.StayInWhiteLevelsFinishedArray[i] = _stayInWhiteLevelsFinishedArray[i];
        }

        for (int i = 0; i < data.StayInGreenLevelsFinishedArray.Length; i++)
        {
            data.StayInGreenLevelsFinishedArray[i] = _stayInGreenLevelsFinishedArray[i];
        }

        data.CurrentHat = _currentHat;
        data.HaveNoAds = _haveNoAds;
        data.WonAllPracticeLevels = _wonAllPracticeLevels;
        data.WonAllAvoidRedLevels = _wonAllAvoidRedLevels;
        data.WonAllStayInWhiteLevels = _wonAllStayInWhiteLevels;
        data.WonAllStayInGreenLevels = _wonAllStayInGreenLevels;

        // Hat ownership and prices are written with 66 entries, matching the sizes allocated in
        // Start and ResetData.
        data.Hats = new bool[66];
        for (int i = 0; i < data.Hats.Length; i++)
        {
            data.Hats[i] = _hatsHaved[i];
        }

        data.HatsPrices = new string[66];
        for (int i = 0; i < data.HatsPrices.Length; i++)
        {
            data.HatsPrices[i] = _hatsPrices[i];
        }

        data.NoAdsPrice = _noAdsPrice;

        data.Was100diamondsPopapWasShown = _was100diamondsPopapWasShown;

        data.UpdateCounter = _updateCounter;

        data.HaveAllHatsFormCurtainPanel = _haveAllHatsFormCurtainPanel;

        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Reads the save file back into the fields. If there is no file, or reading or copying fails,
    /// ResetData writes defaults instead.
    /// </summary>
    private void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + DATA_LOCATION))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder throws for any type name other than PlayerData's; that exception lands in
            // the catch below and resets the data.
            bf.Binder = new PlayerDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + DATA_LOCATION, FileMode.Open);

            try
            {
                // An exception here, or in the copying below (such as a null array read from the
                // file), goes to the catch. Fields copied before the failure keep their loaded
                // values unless ResetData overwrites them.
                PlayerData data = (PlayerData)bf.Deserialize(file);
                file.Close();

                // Copied first, so a loaded value already decides what ResetData clears if a later
                // step throws.
                _wasResetOnce = data.WasResetOnce;

                // Load Data
                _isoCode = data.IsoCode;

                _isPricesWasLoad = data.IsPricesWasLoad;

                _giftCounter = data.GiftCounter;

                _diamondAmount = data.DiamondAmount;
                _isGameWasStarted = data.IsGameWasStarted;

                _currentHat = data.CurrentHat;

                _wasAskingAboutNotify = data.WasAskingAboutNotify;
                _playerWantNotify = data.PlayerWantNotify;

                _interstitialAdsEnabled = data.InterstitialAdsEnabled;
                _rateUsOverflowCounter = data.RateUsOverflowCounter;
                _playerVotedInStore = data.PlayerVotedInStore;

                _isTutorialEnded = data.IsTutorialEnded;

                _highScore = data.HighScore;

                // Copies stop at the shorter of the two lengths: a save from before an update that
                // added levels or hats keeps its values, and the new slots keep their defaults.
                for (int i = 0; i < _freeGiftTime.Length && i < data.FreeGiftTime.Length; i++)
                {
                    _freeGiftTime[i] = data.FreeGiftTime[i];
                }

                for (int i = 0; i < _lastVisit.Length && i < data.LastVisit.Length; i++)
                {
                        _lastVisit[i] = data.LastVisit[i];
                }

                for (int i = 0; i < _firstVisit.Length && i < data.FirstVisit.Length; i++)
                {
                        _firstVisit[i] = data.FirstVisit[i];
                }

                _todayChallenge = data.TodayChallenge;
                _todayPatternForChallenge = data.TodayPatterForChallenge;
                _IsChallengeCompletedToday = data.IsChallengeCompletedToday;

                for (int i = 0; i < _practiceLevelsFinishedArray.Length && i < data.PracticeLevelsFinishedArray.Length; i++)
                {
                    _practiceLevelsFinishedArray[i] = data.PracticeLevelsFinishedArray[i];
                }

                for (int i = 0; i < _avoidRedLevelsFinishedArray.Length && i < data.AvoidRedLevelsFinishedArray.Length; i++)
                {
                    _avoidRedLevelsFinishedArray[i] = data.AvoidRedLevelsFinishedArray[i];
                }

                for (int i = 0; i < _stayInWhiteLevelsFinishedArray.Length && i < data.StayInWhiteLevelsFinishedArray.Length; i++)
                {
                    _stayInWhiteLevelsFinishedArray[i] = data.StayInWhiteLevelsFinishedArray[i];
                }

                for (int i = 0; i < _stayInGreenLevelsFinishedArray.Length && i < data.StayInGreenLevelsFinishedArray.Length; i++)
                {
                    _stayInGreenLevelsFinishedArray[i] = data.StayInGreenLevelsFinishedArray[i];
                }
                for (int i = 0; i < _hatsHaved.Length && i < data.Hats.Length; i++)
                {
                    _hatsHaved[i] = data.Hats[i];
                }

                for (int i = 0; i < _hatsPrices.Length && i < data.HatsPrices.Length; i++)
                {
                    _hatsPrices[i] = data.HatsPrices[i];
                }

                _haveNoAds = data.HaveNoAds;
                _wonAllPracticeLevels = data.WonAllPracticeLevels;
                _wonAllAvoidRedLevels = data.WonAllAvoidRedLevels;
                _wonAllStayInWhiteLevels = data.WonAllStayInWhiteLevels;
                _wonAllStayInGreenLevels = data.WonAllStayInGreenLevels;

                _noAdsPrice = data.NoAdsPrice;

                _was100diamondsPopapWasShown = data.Was100diamondsPopapWasShown;

                _updateCounter = data.UpdateCounter;

                _haveAllHatsFormCurtainPanel = data.HaveAllHatsFormCurtainPanel;
            }
            catch (Exception e)
            {
                Debug.Log("Serialization error: " + e.Message);
                file.Close();
                ResetData();
            }
            finally
            {
                file.Close();
            }

        }
        // If no file was in app persitant data, then create new one with 0 data
        else
        {
            // A first launch comes here: ResetData fills in defaults and its SaveData creates the
            // file.
            ResetData();
        }
    }

    /// <summary>
    /// Fields in the first block are cleared only while _wasResetOnce is false. Visits, challenge
    /// state, level and hat arrays, prices, the no-ads and won-all flags, the update counter and
    /// the curtain flag are cleared on every call. The flag is then inverted, so on a fresh install
    /// it goes from false to true and that true value is saved. A second call with the flag true
    /// keeps the high score, diamonds and current hat, and sets the flag back to false.
    /// </summary>
    private void ResetData()
    {
        //Reset data to defaults
        if (!_wasResetOnce)
        {
            _highScore = 0;

            _isPricesWasLoad = false;

            _isoCode = " ";

            _diamondAmount = 0;

            _isGameWasStarted = false;

            _giftCounter = 0;

            _currentHat = 0;

            _wasAskingAboutNotify = false;
            _playerWantNotify = false;

            _isTutorialEnded = false;

            _interstitialAdsEnabled = false;
            _rateUsOverflowCounter = 0;
            _playerVotedInStore = false;

            for (int i = 0; i < _freeGiftTime.Length; i++)
            {
                _freeGiftTime[i] = 0;
            }
        }

        for (int i = 0; i < _freeGiftTime.Length; i++)
        {
            _freeGiftTime[i] = 0;
        }

        _lastVisit = new int[6];
        _firstVisit = new int[3];

        for (int i = 0; i < _lastVisit.Length; i++)
        {
                _lastVisit[i] = 0;
        }

        for (int i = 0; i < _firstVisit.Length; i++)
        {
                _firstVisit[i] = 0;
        }

        _todayPatternForChallenge = 0;
        _IsChallengeCompletedToday = false;
        _todayChallenge = 0;

        _wasResetOnce = !_wasResetOnce;

        // New arrays replace the old ones, so arrays handed out earlier by GetBoolTable or
        // GetPlayModeLevelsFinishedArray are no longer the ones that get saved.
        _practiceLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.practice)];

        for (int i = 0; i < _practiceLevelsFinishedArray.Length; i++)
        {
            _practiceLevelsFinishedArray[i] = false;
        }

        _avoidRedLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.avoid_red)];

        for (int i = 0; i < _avoidRedLevelsFinishedArray.Length; i++)
        {
            _avoidRedLevelsFinishedArray[i] = false;
        }

        _stayInWhiteLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_white)];

        for (int i = 0; i < _stayInWhiteLevelsFinishedArray.Length; i++)
        {
            _stayInWhiteLevelsFinishedArray[i] = false;
        }

        _stayInGreenLevelsFinishedArray = new bool[GameStateManager.Instance.GetLvlsCountInGameMode(PLAY_MODE.stay_in_green)];

        for (int i = 0; i < _stayInGreenLevelsFinishedArray.Length; i++)
        {
            _stayInGreenLevelsFinishedArray[i] = false;
        }

        _hatsHaved = new bool[66];

        for (int i = 0; i < _hatsHaved.Length; i++)
        {
            _hatsHaved[i] = false;
        }

        // Hat 0 is owned by default, matching Start.
        _hatsHaved[0] = true;

        _hatsPrices = new string[66];

        for (int i = 0; i < _hatsPrices.Length; i++)
        {
            _hatsPrices[i] = string.Empty;
        }

        _noAdsPrice = string.Empty;

        _haveNoAds = false;
        _wonAllPracticeLevels = false;
        _wonAllAvoidRedLevels = false;
        _wonAllStayInWhiteLevels = false;
        _wonAllStayInGreenLevels = false;

        _was100diamondsPopapWasShown = false;

        _updateCounter = 0;

        _haveAllHatsFormCurtainPanel = false;

        // Saved at the end so the defaults and the inverted flag are written to the file.
        SaveData();
    }
    #endregion
}


/// <summary>
/// Container that SaveData fills and LoadData reads. The formatter matches these public fields by
/// name, so renaming one stops values in existing save files from reaching it.
/// </summary>
[Serializable]
class PlayerData
{
    // Add new variables here if want to save data
    public bool IsGameWasStarted;
    public int DiamondAmount;
    public bool[] Hats;
    public string[] HatsPrices;
    public int GiftCounter;
    public int CurrentHat;
    public bool IsPricesWasLoad;
    public string IsoCode;
    public bool WasAskingAboutNotify;
    public bool PlayerWantNotify;
    public bool IsTutorialEnded;
    public bool InterstitialAdsEnabled;
    public int RateUsOverflowCounter;
    public bool PlayerVotedInStore;

    public int HighScore;

    public int[] SaveMeTime;
    public int[] FreeGiftTime;
    public int[] LastVisit;
    public int[] FirstVisit;

    public bool IsChallengeCompletedToday;
    public int TodayChallenge;
    public int TodayPatterForChallenge;

    public bool WasResetOnce;

    public bool[] PracticeLevelsFinishedArray;
    public bool[] AvoidRedLevelsFinishedArray;
    public bool[] StayInWhiteLevelsFinishedArray;
    public bool[] StayInGreenLevelsFinishedArray;

    public bool WonAllAvoidRedLevels;
    public bool WonAllStayInWhiteLevels;
    public bool WonAllStayInGreenLevels;
    public bool WonAllPracticeLevels;

    public string NoAdsPrice;

    public bool HaveNoAds;
    public bool Was100diamondsPopapWasShown;

    public int UpdateCounter;

    public bool HaveAllHatsFormCurtainPanel;
}

// Only the save data type may be read back from the save file
sealed class PlayerDataBinder : SerializationBinder
{
    /// <summary>
    /// Called with type names read from the stream. Only the full name of PlayerData is compared,
    /// so the assembly name is ignored, and any other name throws SerializationException.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(PlayerData).FullName)
        {
            return typeof(PlayerData);
        }
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}
