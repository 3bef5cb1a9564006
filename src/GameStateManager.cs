/*
 * Holds the current play mode, level counters, score and daily challenge as a singleton, changed
 * through handlers it subscribes to EventManager's static events in Start. Startup is a handshake:
 * each ClassWasInitializeEvent raises a counter, and the splash is hidden and the game started
 * once NumberOfNeeded reports arrive, or after five fixed updates at the latest. Starting pauses
 * the game, announces that data is ready and reads today's challenge from DataController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStateManager : MonoBehaviourSingleton<GameStateManager> {

	#region Variables
	private GAME_STATE _gameState;
	private PLAY_MODE _playMode;
	private CHALLENGE _challenge;


	/// <summary>
	/// Laps needed to win a practice level, counted in the LvlUpOnGameModeEvent handler.
	/// </summary>
	private const int PRACTICE_LAPS_COUNT = 2;

	private int _practiceLapsCounter;
	private int _nrOfPracticeLvl;
	private int _nrOfAvoidRedLvl;
	private int _nrOfStayInWhiteLvl;
	private int _nrOfStayInGreenLvl;
	private int _lvl;
	private int _score;

	public const int HATS_COUNT = 67;

	private const int PRACTICE_LVLS_COUNT = 57;
	private const int AVOID_RED_LVLS_COUNT = 46;
	private const int STAY_IN_WHITE_LVLS_COUNT = 43;
	private const int STAY_IN_GREEN_LVLS_COUNT = 51;

	public const int MUERTE_KING_HAT = 1;
	public const int PRACTICE_HAT = 2;
	public const int AVOID_RED_HAT = 3;
	public const int STAY_IN_WHITE_HAT = 4;
	public const int STAY_IN_GREEN_HAT = 5;

	[SerializeField]
	private int NumberOfInitializedClass;

	public int NumberOfNeeded = 4;

	[SerializeField]
	private CanvasGroup SplashPanel;

	/// <summary>
	/// Set once the game has started, so neither the counting handler nor the timeout starts it a
	/// second time.
	/// </summary>
	public bool DataWasInitialized = false;
	#endregion

	#region Properties

	public GAME_STATE GameState
	{
		get
		{ return _gameState; }
		set
		{ _gameState = value; }
	}

	public PLAY_MODE PlayMode
	{
		get
		{ return _playMode; }
	}

	public CHALLENGE Challenge
	{
		get
		{ return _challenge; }
		set
		{ _challenge = value; }
	}

	//Practice
	public int PRACTICE_LAPS_COUNT_MAX
	{
		get
		{ return PRACTICE_LAPS_COUNT; }
	}

	public int PracticeLapsCounter
	{
		get
		{ return _practiceLapsCounter; }
		set
		{ _practiceLapsCounter = value; }
	}

	public int PracticeLvl
	{
		get
		{ return _nrOfPracticeLvl; }
	}

	//Avoid Red

	public int AvoidRedLvl
	{
		get
		{ return _nrOfAvoidRedLvl; }
	}

	//Stay in White
	public int StayInWhiteLvl
	{
		get
		{ return _nrOfStayInWhiteLvl; }
	}

	//Stay in Green
	public int StayInGreenLvl
	{
		get
		{ return _nrOfStayInGreenLvl; }
	}
	//Endless


	public int Lvl
	{
		get
		{ return _lvl; }
		set
		{ _lvl = value; }
	}

	public int Score
	{
		get { return _score; }
	}

	#endregion

	#region MonoBehaviour

	void Start()
	{
		// The splash is shown at once, before any subscription, and stays until
		// HideSplashStartGame fades it.
		FunctionsExtension.ShowPanel(SplashPanel);

		//register my events here
		EventManager.ClassWasInitializeEvent += IncreaseNumberOfInitializedClasses;
		EventManager.SetScoreEvent += ReadScoreFromPlayer;

		EventManager.EndlessReadyToStartEvent += EventManager_EndlessReadyToStartEvent;
		EventManager.PracticeReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
		EventManager.AvoidRedReadyToStartEvent += EventManager_AvoidRedReadyToStartEvent;
		EventManager.StayInWhiteReadyToStartEvent += EventManager_StayInWhiteReadyToStartEvent;
		EventManager.StayInGreenReadyToStartEvent += EventManager_StayInGreenReadyToStartEvent;
		EventManager.ChallengeReadyToStartEvent += EventManager_ChallengeReadyToStartEvent;

		EventManager.LvlUpEvent += EventManager_LvlUpEvent;
		EventManager.LvlUpOnGameModeEvent += EventManager_LvlUpOnPracticeEvent;
		EventManager.PlayerWonAllPracticeLvlsEvent += AllMissionsFinished;
		// The timeout runs alongside the counter, and whichever finishes first starts the game.
		StartCoroutine(CheckIfAllClassesInitialized());
	}

	/// <summary>
	/// Although the event covers any game mode, laps are counted only in practice mode. The == test
	/// raises PlayerWonPracticeLevel once per level, and the practice start handler resets the
	/// counter.
	/// </summary>
	void EventManager_LvlUpOnPracticeEvent()
	{
		if(_playMode == PLAY_MODE.practice)
		{
			_practiceLapsCounter++;
			if(_practiceLapsCounter == PRACTICE_LAPS_COUNT)
			{
				EventManager.Instance.PlayerWonPracticeLevel();
			}
		}
	}


	void IncreaseNumberOfInitializedClasses()
	{
		NumberOfInitializedClass++;

		if (NumberOfInitializedClass == NumberOfNeeded && !DataWasInitialized)
		{
			DataWasInitialized = true;
			HideSplashStartGame();
		}
	}

	IEnumerator CheckIfAllClassesInitialized()
	{
		// Five fixed updates are the whole grace period for classes to report.
		for (int i = 0; i < 5; i++)
		{
			yield return new WaitForFixedUpdate();
		}

		if (NumberOfInitializedClass < NumberOfNeeded && !DataWasInitialized)
		{
			HideSplashStartGame();
			DataWasInitialized = true;
			// Setting -100 keeps a late report from ever matching NumberOfNeeded, in addition to
			// the DataWasInitialized flag.
			NumberOfInitializedClass = -100;
		}
		else if (NumberOfInitializedClass > NumberOfNeeded)
		{
			// More reports than expected means NumberOfNeeded is lower than the real count; the
			// start already happened when the count first matched it.
			Debug.Log("INcrease count of Needed Classes");
		}
	}

	void HideSplashStartGame()
	{
		// 0.7 s becomes 70 fixed steps in the CanvasGroup fade, which also deactivates the splash
		// at the end.
		FunctionsExtension.FadeOut(SplashPanel, this, 0.7f);
		EventManager.Instance.PauseGameEvent();
		EventManager.Instance.DataWasInitialized();

		// The int from DataController is cast directly to CHALLENGE, so it must correspond to one
		// of its values.
		Challenge = (CHALLENGE)MonoBehaviourSingleton<DataController>.Instance.GetTodayChallenge();
	}
	#endregion

	#region Update()/Score managment
	public void ReadScoreFromPlayer(int score, int lvl)
	{
		_score = score;
		_lvl = lvl;
	}

	/// <summary>
	/// Endless, challenge or any other mode yields -100, so callers must check for it before using
	/// it as a count.
	/// </summary>
	public int GetLvlsCountInGameMode(PLAY_MODE mode)
	{
		if (mode == PLAY_MODE.practice)
		{
			return PRACTICE_LVLS_COUNT;
		}
		else if (mode == PLAY_MODE.avoid_red)
		{
			return AVOID_RED_LVLS_COUNT;
		}
		else if (mode == PLAY_MODE.stay_in_white)
		{
			return STAY_IN_WHITE_LVLS_COUNT;
		}
		else if (mode == PLAY_MODE.stay_in_green)
		{
			return STAY_IN_GREEN_LVLS_COUNT;
		}
		else return -100;


	}
	#endregion

	#region Event Examples
	void EventManager_EndlessReadyToStartEvent()
	{
		// Only the endless start resets score and level; the other start handlers leave them as
		// they were.
		_playMode = PLAY_MODE.endless;
		_score = 0;
		_lvl = 0;
	}

	void EventManager_PracticeReadyToStartEvent(int practiceLvl)
	{
		_playMode = PLAY_MODE.practice;
		_nrOfPracticeLvl = practiceLvl;
		_practiceLapsCounter = 0;
	}

	void EventManager_AvoidRedReadyToStartEvent(int lvl)
	{
		_playMode = PLAY_MODE.avoid_red;
		_nrOfAvoidRedLvl = lvl;
	}

	void EventManager_StayInWhiteReadyToStartEvent(int lvl)
	{
		_playMode = PLAY_MODE.stay_in_white;
		_nrOfStayInWhiteLvl = lvl;
	}

	void EventManager_StayInGreenReadyToStartEvent(int lvl)
	{
		_playMode = PLAY_MODE.stay_in_green;
		_nrOfStayInGreenLvl = lvl;
	}

	void EventManager_ChallengeReadyToStartEvent()
	{
		_playMode = PLAY_MODE.challenge;
	}

	void EventManager_LvlUpEvent()
	{
		Lvl++;

		// Achievements unlock only when Lvl lands exactly on 2, 4, 6, 11 or 16.
		// ReadScoreFromPlayer can overwrite Lvl directly and so skip a milestone.
		if(Lvl == 2 || Lvl == 4  || Lvl == 6 || Lvl == 11 || Lvl == 16)
		{
			if(Lvl == 2)
				SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_1");
			if(Lvl == 4)
				SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_2");
			if(Lvl == 6)
				SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_3");
			if(Lvl == 11)
				SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_4");
			if(Lvl == 16)
				SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_5");

		}
	
	}

	void AllMissionsFinished()
	{
		// Runs on PlayerWonAllPracticeLvlsEvent.
		SocialManager.instance.UnlockAchievement("ACHIEVEMENT_ID_6");
	}

	#endregion
}
