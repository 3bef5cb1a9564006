/*
 * Central hub of static C# events for the game's gameplay, modes, UI, shop and ads. A sender calls
 * a public method on an EventManager instance. That method may log a tag and then raises the
 * matching static event to every subscribed handler. Senders and listeners share only these static
 * event fields: listeners attach with += on the type, and senders go through an instance. Handlers
 * run synchronously on the caller's stack before the raise method returns. Every raise method
 * except MuerteDashTitleDestroyed invokes its event without first checking for subscribers.
 */
using UnityEngine;

/// <summary>
/// The events are static, while the debug flag and the raise methods belong to the instance.
/// Subscriptions therefore belong to the type and outlive any single EventManager object. A
/// listener destroyed without unsubscribing with -= stays in the invocation list.
/// </summary>
public class EventManager : MonoBehaviourSingleton<EventManager>
{
    /// <summary>
    /// Public, so Unity serializes it and it can be switched in the Inspector. When true, most
    /// raise methods write a tag to the console before or after raising. ShotMain, ChangeScore,
    /// ButtonNormalPressed, CustomMessage, CustomConfirmation and PanelSwitched never log, whatever
    /// this flag holds.
    /// </summary>
    public bool _wantDebugInfoAboutEvents;

    public delegate void _PlayerIsDeadEvent();

    /// <summary>
    /// Subscribe with EventManager.PlayerIsDeadEvent += handler. The field stays null until the
    /// first handler is added and becomes null again when the last one is removed.
    /// </summary>
    public static event _PlayerIsDeadEvent PlayerIsDeadEvent;

    /// <summary>
    /// Logs, then raises. With no handler attached the event field is null, and invoking it throws
    /// NullReferenceException. So at least one listener must be subscribed before this is called,
    /// and the same precondition holds for every raise method below except
    /// MuerteDashTitleDestroyed.
    /// </summary>
    public void PlayerIsDead()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PLAYER_IS_DEAD");
        }

        // Handlers run in subscription order. If one throws, the later ones are skipped and the
        // exception propagates out of PlayerIsDead to its caller.
        PlayerIsDeadEvent();
    }

    public delegate void _PlayerIsDeadSkullLaughEvent();
    public static event _PlayerIsDeadSkullLaughEvent PlayerIsDeadSkullLaughEvent;
    /// <summary>
    /// Independent of PlayerIsDead: raising either one never raises the other, so callers fire each
    /// at its own moment.
    /// </summary>
    public void PlayerIsDeadSkullLaugh()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PLAYER_IS_DEAD_SKULL_LAUGH");
        }

        PlayerIsDeadSkullLaughEvent();
    }

    public delegate void _WhileAfterPlayersDeadEvent();

    //periodo transicion player deadFX-EndPanel
    public static event _WhileAfterPlayersDeadEvent WhileAfterPlayersDeadEvent;

    public void WhileafterPlayerDead()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("WHILE_AFTER_PLAYER_IS_DEAD");
        }

        WhileAfterPlayersDeadEvent();
    }

    public delegate void _WhileAfterPlayersDead_HideElementsEvent();

    //subevento del anterior, porque sino se desactivan antes de tiempo p si interferencia con fx y calculo de goal/highscore
    public static event _WhileAfterPlayersDead_HideElementsEvent WhileAfterPlayersDead_HideElementsEvent;

    /// <summary>
    /// A separate event from WhileAfterPlayersDeadEvent. WhileafterPlayerDead does not raise it, so
    /// the caller decides when elements are hidden relative to that transition.
    /// </summary>
    public void WhileAfterPlayersDead_HideElements()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_WhileAfterPlayersDead_HideElementsEvent");
        }

        WhileAfterPlayersDead_HideElementsEvent();
    }

    #region DIAMONDS

    public delegate void _PlayerCollectedDiamondEvent();

    public static event _PlayerCollectedDiamondEvent PlayerCollectedDiamondEvent;

    /// <summary>
    /// Carries no count. Handlers that need the running total listen to
    /// DiamondsCountHasChangedEvent, which is raised separately and never from here.
    /// </summary>
    public void PlayerCollectedDiamond()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PLAYER_COLLECTED_DIAMOND");
        }

        PlayerCollectedDiamondEvent();
    }

    /// <summary>
    /// last item is the total amount so far
    /// </summary>
    /// <param name="currentDiamondsCount"></param>
    public delegate void _DiamondsCountHasChangedEvent(int currentDiamondsCount);

    public static event _DiamondsCountHasChangedEvent DiamondsCountHasChangedEvent;

    /// <summary>
    /// Forwards currentDiamondsCount unchanged and appends it to the log. For example,
    /// DiamondsCountHasChanged(12) logs "_DiamondsCountHasChangedEvent 12" and every handler
    /// receives 12. There is no range check, so zero or negative values pass straight through.
    /// </summary>
    public void DiamondsCountHasChanged(int currentDiamondsCount)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_DiamondsCountHasChangedEvent " + currentDiamondsCount);
        }

        DiamondsCountHasChangedEvent(currentDiamondsCount);
    }

    #endregion


    #region MAIN LOGIC

    public delegate void _ShotMainEvent();

    public static event _ShotMainEvent ShotMainEvent;

    /// <summary>
    /// Raises with no logging, even when the debug flag is on, and with no subscriber check.
    /// </summary>
    public void ShotMain()
    {
        ShotMainEvent();
    }

    public delegate void _ClassWasInitializeEvent();

    public static event _ClassWasInitializeEvent ClassWasInitializeEvent;

    /// <summary>
    /// The string c is used only in the debug line; handlers get no arguments and cannot tell which
    /// class was initialized. The event is raised before logging, so handler output appears before
    /// the INITIALIZE_CLASS line. If a handler throws, that line is never written.
    /// </summary>
    public void ClassWasInitialized(string c)
    {
        ClassWasInitializeEvent();

        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("INITIALIZE_CLASS: " + c);
        }
    }

    public delegate void _GameWasInitializeEvent();

    public static event _GameWasInitializeEvent GameWasInitializeEvent;

    /// <summary>
    /// Same raise-then-log order as ClassWasInitialized, so the INITIALIZE_ALL line follows
    /// whatever the handlers print.
    /// </summary>
    public void GameWasInitialize()
    {
        GameWasInitializeEvent();

        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("INITIALIZE_ALL");
        }
    }

    public delegate void _DataWasInitializeEvent();

    public static event _DataWasInitializeEvent DataWasInitializedEvent;

    /// <summary>
    /// Logs before raising, the reverse of the two initialization methods above.
    /// </summary>
    public void DataWasInitialized()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("INITIALIZED_DATA");
        }

        DataWasInitializedEvent();
    }

    #endregion

    #region GAMEMODES

    #region _ENDLESS MODE
    public delegate void _LvlUpOnGameModeEvent();
    public static event _LvlUpOnGameModeEvent LvlUpOnGameModeEvent;

    /// <summary>
    /// A separate event from LvlUpEvent. Neither method raises the other, so a listener interested
    /// in both level-up signals subscribes to both.
    /// </summary>
    public void LvlUpOnGameMode()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_LvlUpOnGameMode");
        }

        LvlUpOnGameModeEvent();
    }


    //en cada oleada nueva de enemigos
    public delegate void _SetScoreEvent(int score, int lvl);
    public static event _SetScoreEvent SetScoreEvent;

    /// <summary>
    /// score and lvl reach handlers exactly as passed. The log line omits them, so debug output
    /// shows only that the event fired.
    /// </summary>
    public void SetScore(int score,int lvl)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_SetScoreEvent");
        }

        SetScoreEvent(score,lvl);
    }

    //cuando se da play, o se reinicia , o al llegar al final de la uoleada, pero antes de arrancarla
    public delegate void _EndlessReadyToStartEvent();
    public static event _EndlessReadyToStartEvent EndlessReadyToStartEvent;

    /// <summary>
    /// The method name and the event name put "ReadyToStart" in different places. Nothing here
    /// stops repeated raises, so the event can reach handlers many times in one session.
    /// </summary>
    public void ReadyToStartEndlessEvent()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_TO_ENDLESS");
        }

        EndlessReadyToStartEvent();
    }

    public delegate void _EndlessStartEvent();
    public static event _EndlessStartEvent EndlessStartEvent;

    /// <summary>
    /// Ready and start are two independent raises. This method does not check that
    /// ReadyToStartEndlessEvent ran first, so callers are responsible for the order.
    /// </summary>
    public void StartEndlessEvent()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_ENDLESS");
        }

        EndlessStartEvent();
    }

    public delegate void _LvlUp();
    public static event _LvlUp LvlUpEvent;

    /// <summary>
    /// Raises LvlUpEvent only; LvlUpOnGameModeEvent is not touched.
    /// </summary>
    public void LvlUp()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("LVL_UP");
        }

        LvlUpEvent();
    }

    //acelera
    public delegate void _WildSkullAppearedEvent();
    public static event _WildSkullAppearedEvent WildSkullAppearedEvent;

    /// <summary>
    /// No state is kept here, so each call raises once and any count of appearances lives in the
    /// handlers.
    /// </summary>
    public void WildSkullAppeared()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("WildSkullAppeared");
        }

        WildSkullAppearedEvent();
    }
    #endregion

    #region _PRACTICE MODE
    #region PRACTICE_MODE

    public delegate void _PracticeReadyToStartEvent(int lvl);

    public static event _PracticeReadyToStartEvent PracticeReadyToStartEvent;

    /// <summary>
    /// lvl is forwarded unchanged and logged. For example, ReadyToStartPractice(3) logs
    /// "READY_PRACTICE_LVL 3" and handlers receive 3. No bounds check is made against the number of
    /// levels.
    /// </summary>
    public void ReadyToStartPractice(int lvl)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_PRACTICE_LVL " + lvl);
        }

        PracticeReadyToStartEvent(lvl);
    }

    public delegate void _PracticeStartEvent();

    public static event _PracticeStartEvent PracticeStartEvent;

    /// <summary>
    /// Takes no level; a handler that needs it has to keep the value it received from
    /// PracticeReadyToStartEvent.
    /// </summary>
    public void StartPractice()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_PRACTICE ");
        }

        PracticeStartEvent();
    }

    public delegate void _PlayerWonPracticeLevelEvent();

    public static event _PlayerWonPracticeLevelEvent PlayerWonPracticeLevelEvent;

    /// <summary>
    /// Independent of PlayerWonAllPracticeLvls. On the last level, the caller decides whether to
    /// raise one or both, since neither triggers the other.
    /// </summary>
    public void PlayerWonPracticeLevel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonPracticeLevelEvent");
        }

        PlayerWonPracticeLevelEvent();
    }

    /// <summary>
    /// only on last lvl
    /// </summary>
    public delegate void _PlayerWonAllPracticeLvlsEvent();

    public static event _PlayerWonAllPracticeLvlsEvent PlayerWonAllPracticeLvlsEvent;

    public void PlayerWonAllPracticeLvls()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonAllPracticeLvlsEvent");
        }

        PlayerWonAllPracticeLvlsEvent();
    }


    #endregion
    #endregion


    #region AVOID_RED_MODE
    public delegate void _AvoidRedReadyToStartEvent(int lvl);

    public static event _AvoidRedReadyToStartEvent AvoidRedReadyToStartEvent;

    /// <summary>
    /// Same ready-with-level, start, won-level, won-all pattern as practice mode, but on separate
    /// events. A practice listener is never called by these methods. Example:
    /// ReadyToStartAvoidRed(2) logs "READY_AvoidRed_LVL 2".
    /// </summary>
    public void ReadyToStartAvoidRed(int lvl)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_AvoidRed_LVL " + lvl);
        }

        AvoidRedReadyToStartEvent(lvl);
    }

    public delegate void _AvoidRedStartEvent();

    public static event _AvoidRedStartEvent AvoidRedStartEvent;

    public void StartAvoidRed()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_AvoidRed ");
        }

        AvoidRedStartEvent();
    }

    public delegate void _PlayerWonAvoidRedLevelEvent();

    public static event _PlayerWonAvoidRedLevelEvent PlayerWonAvoidRedLevelEvent;

    /// <summary>
    /// As with practice, the per-level and all-levels win events are raised independently of each
    /// other.
    /// </summary>
    public void PlayerWonAvoidRedLevel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonAvoidRedLevelEvent");
        }

        PlayerWonAvoidRedLevelEvent();
    }

    /// <summary>
    /// only on last lvl
    /// </summary>
    public delegate void _PlayerWonAllAvoidRedLvlsEvent();

    public static event _PlayerWonAllAvoidRedLvlsEvent PlayerWonAllAvoidRedLvlsEvent;

    public void PlayerWonAllAvoidRedLvls()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonAllAvoidRedLvlsEvent");
        }

        PlayerWonAllAvoidRedLvlsEvent();
    }
    #endregion


    #region STAY_IN_WHITE_MODE
    public delegate void _StayInWhiteReadyToStartEvent(int lvl);

    public static event _StayInWhiteReadyToStartEvent StayInWhiteReadyToStartEvent;

    /// <summary>
    /// Stay-in-white mode repeats the same four-event pattern on its own events.
    /// ReadyToStartStayInWhite(5) logs "READY_StayInWhite_LVL 5" and passes 5 to handlers.
    /// </summary>
    public void ReadyToStartStayInWhite(int lvl)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_StayInWhite_LVL " + lvl);
        }

        StayInWhiteReadyToStartEvent(lvl);
    }

    public delegate void _StayInWhiteStartEvent();

    public static event _StayInWhiteStartEvent StayInWhiteStartEvent;

    public void StartStayInWhite()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_StayInWhite ");
        }

        StayInWhiteStartEvent();
    }

    public delegate void _PlayerWonStayInWhiteLevelEvent();

    public static event _PlayerWonStayInWhiteLevelEvent PlayerWonStayInWhiteLevelEvent;

    public void PlayerWonStayInWhiteLevel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonStayInWhiteLevelEvent");
        }

        PlayerWonStayInWhiteLevelEvent();
    }

    /// <summary>
    /// only on last lvl
    /// </summary>
    public delegate void _PlayerWonAllStayInWhiteLvlsEvent();

    public static event _PlayerWonAllStayInWhiteLvlsEvent PlayerWonAllStayInWhiteLvlsEvent;

    public void PlayerWonAllStayInWhiteLvls()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonAllStayInWhiteLvlsEvent");
        }

        PlayerWonAllStayInWhiteLvlsEvent();
    }

    #endregion


    #region STAY_IN_GREEN_MODE
    public delegate void _StayInGreenReadyToStartEvent(int lvl);

    public static event _StayInGreenReadyToStartEvent StayInGreenReadyToStartEvent;

    /// <summary>
    /// Stay-in-green mode repeats the pattern again with its own events. ReadyToStartStayInGreen(1)
    /// logs "READY_StayInGreen_LVL 1".
    /// </summary>
    public void ReadyToStartStayInGreen(int lvl)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_StayInGreen_LVL " + lvl);
        }

        StayInGreenReadyToStartEvent(lvl);
    }

    public delegate void _StayInGreenStartEvent();

    public static event _StayInGreenStartEvent StayInGreenStartEvent;

    public void StartStayInGreen()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_StayInGreen ");
        }

        StayInGreenStartEvent();
    }

    public delegate void _PlayerWonStayInGreenLevelEvent();

    public static event _PlayerWonStayInGreenLevelEvent PlayerWonStayInGreenLevelEvent;

    public void PlayerWonStayInGreenLevel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonStayInGreenLevelEvent");
        }

        PlayerWonStayInGreenLevelEvent();
    }

    /// <summary>
    /// only on last lvl
    /// </summary>
    public delegate void _PlayerWonAllStayInGreenLvlsEvent();

    public static event _PlayerWonAllStayInGreenLvlsEvent PlayerWonAllStayInGreenLvlsEvent;

    public void PlayerWonAllStayInGreenLvls()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonAllStayInGreenLvlsEvent");
        }

        PlayerWonAllStayInGreenLvlsEvent();
    }

    #endregion


    #region CHALLENGE_MODE
    #region CHALLENGE_MODE

    public delegate void _ChallengeReadyToStartEvent();

    public static event _ChallengeReadyToStartEvent ChallengeReadyToStartEvent;

    /// <summary>
    /// Challenge mode has only ready, start and won events. Ready takes no level, and there is no
    /// won-all event.
    /// </summary>
    public void ChallengeReadyToStart()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("READY_CHALLENGE");
        }

        ChallengeReadyToStartEvent();
    }

    public delegate void _ChallengeStartEvent();

    public static event _ChallengeStartEvent ChallengeStartEvent;

    public void ChallengeStart()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("START_CHALLENGE");
        }

        ChallengeStartEvent();
    }

    public delegate void _PlayerWonChallengeEvent();

    public static event _PlayerWonChallengeEvent PlayerWonChallengeEvent;

    public void PlayerWonChallenge()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PlayerWonChallengeEvent");
        }

        PlayerWonChallengeEvent();
    }
    #endregion

    #endregion
    #endregion

    #region UI

    public delegate void _ChangeScoreEvent(int points);

    public static event _ChangeScoreEvent ChangeScoreEvent;

    /// <summary>
    /// Forwards points unchanged and never logs, whatever the debug flag holds.
    /// </summary>
    public void ChangeScore(int points)
    {
        ChangeScoreEvent(points);
    }


    public delegate void _ShowEndPanelEvent(bool _isBackorDeadInvoke);

    public static event _ShowEndPanelEvent ShowEndPanelEvent;

    /// <summary>
    /// The bool is concatenated with no separator, so the log reads "_ShowEndPanelEventTrue" or
    /// "_ShowEndPanelEventFalse".
    /// </summary>
    public void ShowEndPanel(bool _isBackorDeadInvoke)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowEndPanelEvent" + _isBackorDeadInvoke);
        }

        ShowEndPanelEvent(_isBackorDeadInvoke);
    }

    public delegate void _TutorialFinishedEvent();

    /// <summary>
    /// secuencia entre modo "intro" Avoid Enemies y "Practica"
    /// </summary>
    public static event _TutorialFinishedEvent TutorialFinishedEvent;

    public void TutorialFinished()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("TUTORIAL_FINISHED");
        }

        TutorialFinishedEvent();
    }

    public delegate void _TutorialStartedEvent();

    /// <summary>
    /// primer tuto principio de comprension basica del juego, primer modo de juego, modo de principio
    /// </summary>
    public static event _TutorialStartedEvent TutorialStartedEvent;

    public void TutorialStarted()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("TUTORIAL_STARTED");
        }

        TutorialStartedEvent();
    }

    public delegate void _ShowShopPanelEvent(bool goToCurrentHatOrKing, bool isFromEndPanelOrCurtain);

    public static event _ShowShopPanelEvent ShowShopPanelEvent;

    /// <summary>
    /// The defaults apply only to this method. ShowShopPanel() raises with goToCurrentHatOrKing
    /// true and isFromEndPanelOrCurtain false. Delegate parameters have no defaults, so handlers
    /// always receive both values explicitly.
    /// </summary>
    public void ShowShopPanel(bool goToCurrentHatOrKing = true, bool isFromEndPanelOrCurtain = false)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowShopPanelEvent");
        }

        ShowShopPanelEvent(goToCurrentHatOrKing, isFromEndPanelOrCurtain);
    }

    public delegate void _HideShopPanelEvent(bool goToCurtainPanelorGoBack);

    public static event _HideShopPanelEvent HideShopPanelEvent;

    /// <summary>
    /// HideShopPanel() with no argument raises with false. The value is not included in the log.
    /// </summary>
    public void HideShopPanel(bool goToCurtainPanelorGoBack = false)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_HideShopPanelEvent");
        }

        HideShopPanelEvent(goToCurtainPanelorGoBack);
    }

    public delegate void _ShowGiftPanelEvent(GIFT gift);

    public static event _ShowGiftPanelEvent ShowGiftPanelEvent;

    /// <summary>
    /// gift is passed to handlers as-is and is not written to the log.
    /// </summary>
    public void ShowGiftPanel(GIFT gift)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowGiftPanelEvent");
        }

        ShowGiftPanelEvent(gift);
    }

    public delegate void _HideGiftPanelEvent();

    public static event _HideGiftPanelEvent HideGiftPanelEvent;

    public void HideGiftPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_HideGiftPanelEvent");
        }

        HideGiftPanelEvent();
    }

    public delegate void _ShowCurtainPanelEvent();

    public static event _ShowCurtainPanelEvent ShowCurtainPanelEvent;

    public void ShowCurtainPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowCurtainPanelEvent");
        }

        ShowCurtainPanelEvent();
    }

    public delegate void _HideCurtainPanelEvent();

    public static event _HideCurtainPanelEvent HideCurtainPanelEvent;

    public void HideCurtainPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_HideCurtainPanelEvent");
        }

        HideCurtainPanelEvent();
    }

    public delegate void _ShowGameModesPanelEvent();

    public static event _ShowGameModesPanelEvent ShowGameModesPanelEvent;

    public void ShowGameModesPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowGameModesPanelEvent");
        }

        ShowGameModesPanelEvent();
    }

    public delegate void _HideGameModesPanelEvent();

    public static event _HideGameModesPanelEvent HideGameModesPanelEvent;

    public void HideGameModesPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_HideGameModesPanelEvent");
        }

        HideGameModesPanelEvent();
    }



    #region Pause


    public delegate void _PauseGameEvent();

    public static event _PauseGameEvent PauseEvent;

    /// <summary>
    /// Despite its name, this method raises PauseEvent. No paused state is tracked here, so calling
    /// it twice raises twice, and pairing with UnPauseGameEvent is up to the callers.
    /// </summary>
    public void PauseGameEvent()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PAUSE");
        }

        PauseEvent();
    }

    public delegate void _UnPauseGameEvent();

    public static event _UnPauseGameEvent UnPauseEvent;

    /// <summary>
    /// Raises UnPauseEvent whether or not a pause was raised before.
    /// </summary>
    public void UnPauseGameEvent()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("UNPAUSE");
        }

        UnPauseEvent();
    }
    #endregion


    public delegate void _ShowBackPanelEvent();

    public static event _ShowBackPanelEvent ShowBackPanelEvent;

    public void ShowBackPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ShowBackPanelEvent");
        }

        ShowBackPanelEvent();
    }

    public delegate void _HideBackPanelEvent();

    public static event _HideBackPanelEvent HideBackPanelEvent;

    public void HideBackPanel()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_HideBackPanelEvent");
        }

        HideBackPanelEvent();
    }

    public delegate void _PurchaseWasCompletedEvent();

    public static event _PurchaseWasCompletedEvent PurchaseWasCompletedEvent;

    public void PurchaseWasCompleted()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_PurchaseWasCompletedEvent");
        }

        PurchaseWasCompletedEvent();
    }

    public delegate void _DiamondsUsedEvent(int howMuch);

    public static event _DiamondsUsedEvent DiamondsUsedEvent;

    /// <summary>
    /// howMuch is forwarded unchanged and logged. For example, DiamondsUsed(50) logs "_Diamondsused
    /// 50". Zero and negative amounts are not checked.
    /// </summary>
    public void DiamondsUsed(int howMuch)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_Diamondsused " + howMuch);
        }

        DiamondsUsedEvent(howMuch);
    }

    public delegate void _ButtonNormalPressedEvent();

    public static event _ButtonNormalPressedEvent ButtonNormalPressedEvent;

    /// <summary>
    /// Raises with no logging, so button presses stay out of the console even with debugging
    /// enabled.
    /// </summary>
    public void ButtonNormalPressed()
    {
        ButtonNormalPressedEvent();
    }

    public delegate void _ButtonBackPressedEvent();

    public static event _ButtonBackPressedEvent ButtonBackPressedEvent;

    public void ButtonBackPressed()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("_ButtonBackPressedEvent");
        }

        ButtonBackPressedEvent();
    }

    public delegate void _CustomMessageEvent(string message, System.Action action);

    public static event _CustomMessageEvent CustomMessageEvent;

    /// <summary>
    /// The callback is handed to handlers without being invoked here. Any call to action happens in
    /// handler code, and a null action is passed on as-is. No logging occurs.
    /// </summary>
    public void CustomMessage(string message, System.Action action)
    {
        CustomMessageEvent(message, action);
    }

    public delegate void _CustomConfirmationEvent(string message, System.Action actionYes, System.Action actionNo);

    public static event _CustomConfirmationEvent CustomConfirmationEvent;

    /// <summary>
    /// As with CustomMessage, actionYes and actionNo are only passed through. Which of them runs,
    /// and when, is decided entirely by the handlers.
    /// </summary>
    public void CustomConfirmation(string message, System.Action actionYes, System.Action actionNo)
    {
        CustomConfirmationEvent(message, actionYes, actionNo );
    }


    /// <summary>
    /// dispara la tienda
    /// </summary>
    public delegate void _DiamondCollectedEvent();

    public static event _DiamondCollectedEvent DiamondCollectedEvent;

    /// <summary>
    /// A separate event from PlayerCollectedDiamondEvent. Raising one does not raise the other.
    /// </summary>
    public void DiamondCollected()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("DiamondCollectedEvent");
        }

        DiamondCollectedEvent();
    }


    public delegate void _PanelSwitchedEvent(PANELS panelType);

    public static event _PanelSwitchedEvent PanelSwitchedEvent;

    /// <summary>
    /// Forwards panelType unchanged and never logs.
    /// </summary>
    public void PanelSwitched(PANELS panelType)
    {
        PanelSwitchedEvent(panelType);
    }

    #region ADS

    public delegate void _AdRewardGrantedEvent(AdRewardType rewardType);

    public static event _AdRewardGrantedEvent AdRewardGrantedEvent;

    /// <summary>
    /// rewardType is appended to the log through the enum's ToString, so the line shows the member
    /// name after "AdRewardGrantedEvent ".
    /// </summary>
    public void AdRewardGranted(AdRewardType rewardType)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("AdRewardGrantedEvent " + rewardType);
        }

        AdRewardGrantedEvent(rewardType);
    }

    public delegate void _PlayerIsSavedEvent();

    public static event _PlayerIsSavedEvent PlayerIsSavedEvent;

    public void PlayerIsSaved()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PlayerIsSavedEvent");
        }

        PlayerIsSavedEvent();
    }

    public delegate void _PlayerIsBoostedEvent();

    public static event _PlayerIsBoostedEvent PlayerIsBoostedEvent;

    /// <summary>
    /// Boost start and end are separate events. No boost state is kept here, so a deactivation can
    /// be raised without a prior PlayerIsBoosted call.
    /// </summary>
    public void PlayerIsBoosted()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PlayerIsBoostedEvent");
        }

        PlayerIsBoostedEvent();
    }

    public delegate void _PlayerBoostDeactivatedEvent();

    public static event _PlayerBoostDeactivatedEvent PlayerBoostDeactivatedEvent;

    public void PlayerBoostDeactivated()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("PlayerBoostDeactivated");
        }

        PlayerBoostDeactivatedEvent();
    }



    public delegate void _AdClickedEvent(AdRewardType rewardType);

    public static event _AdClickedEvent AdClickedEvent;

    /// <summary>
    /// Unlike AdRewardGranted, the log line omits rewardType, though handlers still receive it.
    /// </summary>
    public void AdClicked(AdRewardType rewardType)
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("AdClicked");
        }

        AdClickedEvent(rewardType);
    }

    public delegate void _DiamondBoostEvent();

    public static event _DiamondBoostEvent DiamondBoostEvent;

    public void DiamondBoost()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("DiamondBoostEvent");
        }

        DiamondBoostEvent();
    }

    public delegate void _MuerteDashTitleDestroyedEvent();

    public static event _MuerteDashTitleDestroyedEvent MuerteDashTitleDestroyedEvent;

    /// <summary>
    /// The only raise method that checks for subscribers. With none attached it logs (if enabled)
    /// and returns without raising or throwing.
    /// </summary>
    public void MuerteDashTitleDestroyed()
    {
        if (_wantDebugInfoAboutEvents)
        {
            Debug.Log("MuerteDashTitleDestroyed");
        }

        // The event field is read once for the check and again for the call, so the handler list
        // seen by the invocation is whatever it holds at that second read.
        if (null != MuerteDashTitleDestroyedEvent)
        {
            MuerteDashTitleDestroyedEvent();
        }
    }

    #endregion

    #endregion

}
