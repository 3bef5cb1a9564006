/*
 * Drives the game's menus and in-game display. It caches every child CanvasGroup of the panels
 * parent by name and shows one current panel at a time. A three-slot history of earlier panels
 * serves the back button and the Escape key. Game flow arrives as EventManager events subscribed
 * in Start; these switch panels, update score and level text, run the endless-mode tutorial and
 * offer save-me and boost options. Rewarded ads follow one pattern: subscribe HandleAdClosed to
 * AdRewardGrantedEvent, show the loading panel, and let the CountdownToError coroutine show the ad
 * or give up after three one-second waits. HandleAdClosed, a reported failure or the timeout then
 * removes the subscription again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using System.Collections.Generic;


/// <summary>
/// Derives from MonoBehaviourSingleton, so the scene instance is reached through its Instance
/// property, the same way this class reaches EventManager and the other controllers.
/// </summary>
public class UI : MonoBehaviourSingleton<UI>
{
    /// <summary>
    /// Threshold in seconds, used twice. CountdownToError gives up on an ad after this many
    /// one-second waits. Update shows the tap hint once the screen has gone untouched this long in
    /// endless mode.
    /// </summary>
    private const short TIME_S_AMOUNT_TO_AD_FAILED = 3;

    /// <summary>
    /// Every direct child should carry a CanvasGroup and one of the names matched in
    /// SaveAllPanelsToListAndInitThem; the name decides which field it fills.
    /// </summary>
    [SerializeField] private GameObject PanelsParrent;

    [Header("Panels Text")]
    [SerializeField] private Text ScoreText;
    [SerializeField] private Text LvlText;
    [SerializeField] private Text AdditionalText;

    [Header("Boost Images")]
    [SerializeField] private GameObject _boostDiamondsImage;
    [SerializeField] private GameObject _boostAdImage;
    [SerializeField] private GameObject _circleBoostImage;
    /// <summary>
    /// Speed profile for the spinning boost circle; BoostImageAnimation samples it at _boostTimer
    /// and scales the result into degrees per second.
    /// </summary>
    public AnimationCurve _boostCurve;
    /// <summary>
    /// Grows by a tenth of each frame's delta time while the boost circle spins, and nothing here
    /// resets it, so the curve position carries over between showings of the boost panel.
    /// </summary>
    private float _boostTimer;


    [Header("Description Text")]
    [SerializeField] private Text DescriptionPanelText;

    [Header("Buttons")]
    [SerializeField] private Button[] SoundDefaultSoundButtons;
    [SerializeField] private Button[] SoundBackSoundButtons;

    [SerializeField] GameObject[] _Arrows;



    /// <summary>
    /// Capacity of the back history. Once all three slots are filled, ShowPanel records no further
    /// history until Evt_Back or ClearPreviousPanels frees a slot.
    /// </summary>
    private const int MAX_DEPTH_PANELS=3;
    /// <summary>
    /// Every child panel of PanelsParrent, including ones whose name matched no field;
    /// HideAllPanels hides all of them before a new panel is shown.
    /// </summary>
    private List<CanvasGroup> _allCanvasPanels;
    //game modes panels
    CanvasGroup _endPanel,_gamePanel,_gameModesPanel,_challengeModePanel,_practiceModePanel,_avoidRedModePanel, _stayInWhiteModePanel, _stayInGreenModePanel;

    //downbar panels
    CanvasGroup _diamondPanel, _backPanel, _shopPanel, _curtainPanel, _sharePanel, _settingsPanel, _giftPanel;

    //flow panels
    CanvasGroup _pausePanel,_saveMePanel,_boostPanel,_startPanel;

    //current displayed panel
    public CanvasGroup _currentPanel;
    /// <summary>
    /// Back history: ShowPanel fills it from index 0 upward, and Evt_Back and
    /// ClearPreviousPanels(true) empty it from the highest non-null index; null marks a free slot.
    /// </summary>
    CanvasGroup[] _prevPanel;

    /// <summary>
    /// Full-screen overlay used only by WhiteFlash.
    /// </summary>
    [SerializeField] private CanvasGroup _WhitePanel;

    /// <summary>
    /// Popup shown at most once after data loads, gated by the update counter in WaitForData; its
    /// background is a separate group so both can fade out together.
    /// </summary>
    [SerializeField] private CanvasGroup _NewUpdatePanel;
    [SerializeField] private CanvasGroup _NewUpdatePanelBG;

    [Header("Tutorial")]
    [SerializeField] private Text _TutorialText;
    [SerializeField] private GameObject _TutorialAnimationElement;
    /// <summary>
    /// Seconds without a touch during endless play; any touch resets it.
    /// </summary>
    private float _noTouchTimer = 0;


    //current ad loading coroutine
    private IEnumerator _LoadingCoroutine;
    /// <summary>
    /// Gift type last requested through Evt_ShowGiftPanel, cast directly from the button's integer
    /// argument.
    /// </summary>
    private GIFT _giftTypeUI;

    //is game paused
    private bool _isPause;

    //counter of started challenges
    private int _interstitialAdCounter;

    //which reward the current ad is for
    private AdRewardType _currentRewardType = AdRewardType.NULL;

    #region awake start

    /// <summary>
    /// Panels are cached first because the handlers subscribed below use the panel fields.
    /// ClassWasInitialized is reported to EventManager only after every subscription is in place.
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 60;

        InitUI();

        InitializeButtonSounds();

        EventManager.LvlUpEvent += UILvlUp;
        EventManager.PlayerIsDeadEvent += PlayerIsDead;
        EventManager.PlayerIsSavedEvent += PlayerIsSaved;

        // Endless deaths reach the end screen through this event. The mode win events below share
        // the same handler, which picks the panel from the current play mode.
        EventManager.WhileAfterPlayersDeadEvent += ShowUiAfterEndGame;

        // All four level-based modes share one pair of handlers: the ready event shows the start
        // panel and the start event shows the game panel.
        EventManager.PracticeReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.PracticeStartEvent += EventManager_PracticeStartEvent;

        EventManager.AvoidRedReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.AvoidRedStartEvent += EventManager_PracticeStartEvent;

        EventManager.StayInWhiteReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInWhiteStartEvent += EventManager_PracticeStartEvent;

        EventManager.StayInGreenReadyToStartEvent += EventManager_PracticeReadyToStartEvent;
        EventManager.StayInGreenStartEvent += EventManager_PracticeStartEvent;

        //daily challenge start

        EventManager.ChallengeStartEvent += DailyChallengeStart;
        EventManager.ChallengeReadyToStartEvent += DailyChallengeReadyToStart;

        //endless start
        EventManager.EndlessReadyToStartEvent += EndlessReadyToStartUI;
        EventManager.EndlessStartEvent += EndlessStartUI;

        EventManager.PauseEvent += PauseUI;
        EventManager.UnPauseEvent += UnPauseUI;

        EventManager.ChangeScoreEvent += PlayerChangedScore;

        EventManager.ShowBackPanelEvent += ShowBackPanel;
        EventManager.HideBackPanelEvent += HideBackPanel;

        EventManager.ShowGiftPanelEvent += ShowGiftPanel;

        EventManager.PlayerWonPracticeLevelEvent += ShowUiAfterEndGame;
        EventManager.PlayerWonAvoidRedLevelEvent += ShowUiAfterEndGame;
        EventManager.PlayerWonStayInWhiteLevelEvent += ShowUiAfterEndGame;
        EventManager.PlayerWonStayInGreenLevelEvent += ShowUiAfterEndGame;
        EventManager.PlayerWonChallengeEvent += ShowUiAfterEndGame;


        // Winning every level in any of the four modes leads to the hat shop.
        EventManager.PlayerWonAllPracticeLvlsEvent += EventManager_PlayerWonAllLvlsEvent;
        EventManager.PlayerWonAllAvoidRedLvlsEvent += EventManager_PlayerWonAllLvlsEvent;
        EventManager.PlayerWonAllStayInWhiteLvlsEvent += EventManager_PlayerWonAllLvlsEvent;
        EventManager.PlayerWonAllStayInGreenLvlsEvent += EventManager_PlayerWonAllLvlsEvent;

        // The first screen appears only after data is initialized, through WaitForData.
        EventManager.DataWasInitializedEvent += WaitForData;


        // A granted boost goes back to the game panel through the same handler as a normal endless
        // start, which also hides the boost and pause panels.
        EventManager.PlayerIsBoostedEvent += EndlessStartUI;
        EventManager.PlayerBoostDeactivatedEvent += EventManager_PlayerBoostDeactivatedEvent;

        // A completed purchase jumps to the shop unless the shop is already showing.
        EventManager.PurchaseWasCompletedEvent += GoDirectlyToHatKingShop;




        MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(this.name);
    }

    /// <summary>
    /// Callback for the quit confirmation: lets NotificationController run its quit step, then ends
    /// the process.
    /// </summary>
    void Quit()
    {
        MonoBehaviourSingleton<NotificationController>.Instance.Quit();
        // The kill is scheduled through Invoke rather than called inline, so it happens after
        // NotificationController's Quit has returned.
        Invoke("KillProces", 0.0f);

    }

    void KillProces()
    {
        // Kills the current operating-system process outright.
        System.Diagnostics.Process.GetCurrentProcess().Kill();

    }

    #endregion


    #region Update;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            MonoBehaviourSingleton<EventManager>.Instance.PurchaseWasCompleted();
        }

     

        // Escape acts as the back button whenever the back panel is showing. On the end panel,
        // where no back bar shows, it asks before quitting, but not while the loading panel is up.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // interactable is the flag this class reads to tell whether a panel is showing.
            if (_backPanel.interactable)
            {
                Evt_Back();
            }



            else if (!MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel.interactable)
            {
                if (_currentPanel == _endPanel)
                   
                {
                    //zapytanie czy wyjść z gry
                    MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomConfirmationPanel("Do you want to quit?", Quit);
                }
            }
        }

        // The tap hint applies only during normal endless play: not with alternative controls, not
        // while boosted and not while the start panel is active. In every other case it is
        // switched off.
        if(MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode==PLAY_MODE.endless &&
            !MonoBehaviourSingleton<Player>.Instance.IsAlternativeControls && 
            !MonoBehaviourSingleton<Player>.Instance.IsBoosted  &&
            !_startPanel.gameObject.activeSelf)
        {
            // show the tap hint when the player doesn't touch the screen
            if(Input.touchCount==0 && _gamePanel.interactable)
            {
                _noTouchTimer += Time.deltaTime;
                // Example: with no touches at 60 frames per second, the timer passes 3 after about
                // 180 frames and the hint appears; it stays until a touch arrives.
                if(_noTouchTimer>=TIME_S_AMOUNT_TO_AD_FAILED)
                {
                    _TutorialAnimationElement.SetActive(true);
                }
            }
            else
            {
                // Reached on any touch and also whenever the game panel is not interactable, such
                // as during the death fade, so the hint both hides and restarts its count.
                _noTouchTimer = 0;
                _TutorialAnimationElement.SetActive(false);
            }
        }
        else
        {
            _TutorialAnimationElement.SetActive(false);
        }


    }
    #endregion



    /// <summary>
    /// Must run before any ShowPanel call, because ShowPanel and the back logic need the cached
    /// panels and the allocated history array.
    /// </summary>
    private void InitUI()
    {
        SaveAllPanelsToListAndInitThem();
        // All slots start null, meaning no history.
        _prevPanel = new CanvasGroup[MAX_DEPTH_PANELS];

        // Score, level and challenge texts stay hidden until a run's ready event turns the needed
        // ones on.
        HideTexts();
    }

    private void InitializeButtonSounds()
    {
        for(int i=0;i< SoundDefaultSoundButtons.Length; i++)
        {
            // The lambda does not use the loop index, so every button in the array raises the same
            // event.
            SoundDefaultSoundButtons[i].onClick.AddListener(() => {MonoBehaviourSingleton<EventManager>.Instance.ButtonNormalPressed();  }    );
        }

        for (int i = 0; i < SoundBackSoundButtons.Length; i++)
        {
            SoundBackSoundButtons[i].onClick.AddListener(() => { MonoBehaviourSingleton<EventManager>.Instance.ButtonBackPressed(); });
        }



    }


    /// <summary>
    /// Handler for DataWasInitializedEvent. The end panel becomes the first screen, and because
    /// there is no current panel yet, nothing is pushed onto the history.
    /// </summary>
    private void WaitForData()
    {

        ShowPanel(_endPanel);

        // A counter below 1 means the update popup has not been shown yet. The counter is set to 1
        // straight away, so the popup appears only once even if OK is never pressed.
        if (MonoBehaviourSingleton<DataController>.Instance.GetUpdateCounter() < 1)
        {
            FunctionsExtension.ShowPanel(_NewUpdatePanelBG);
            FunctionsExtension.FadeIn(_NewUpdatePanel, this,0.5f);
            MonoBehaviourSingleton<DataController>.Instance.SetUpdateCounter(1);
        }

    }



    /// <summary>
    /// Fills the panel fields by exact, case-sensitive GameObject name. If two children share a
    /// name, the later one overwrites the field. A child with an unmatched name is still added to
    /// the list, so it is hidden with the others, and an error is logged.
    /// </summary>
    private void SaveAllPanelsToListAndInitThem()
    {
        _allCanvasPanels = new List<CanvasGroup>();
        foreach (Transform panelTransform in PanelsParrent.transform)
        {
            _allCanvasPanels.Add(panelTransform.GetComponent<CanvasGroup>());

            if (panelTransform.name == "EndPanel")
            {
                _endPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "GamePanel")
            {
                _gamePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "GAME MODES")
            {
                _gameModesPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "CHALLENGE")
            {
                _challengeModePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "PRACTICE")
            {
                _practiceModePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "AVOID RED")
            {
                _avoidRedModePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "STAY IN WHITE")
            {
                _stayInWhiteModePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "FOLLOW GREEN")
            {
                _stayInGreenModePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "DiamondPanel")
            {
                _diamondPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "BackPanel")
            {
                _backPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "HATS")
            {
                _shopPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "NEW HAT")
            {
                _curtainPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "SHARE")
            {
                _sharePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "SETTINGS")
            {
                _settingsPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "FREE GIFT")
            {
                _giftPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "StartPanel")
            {
                _startPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "PausePanel")
            {
                _pausePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "BoostPanel")
            {
                _boostPanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else if (panelTransform.name == "SaveMePanel")
            {
                _saveMePanel = panelTransform.GetComponent<CanvasGroup>();
            }
            else
            {
                Debug.LogError(panelTransform.name + " in UI dont't match to any names from declaration ");
            }
        }
    }

    #region hiding and showing panels
    /// <summary>
    /// Called by ShowPanel before switching. Leaving the shop, curtain or gift panel raises that
    /// panel's hide event first, and HideShopPanel is told whether the curtain panel comes next.
    /// Every cached panel is then hidden, including the back and diamond bars, which the caller
    /// shows again where needed.
    /// </summary>
    private void HideAllPanels(CanvasGroup panelToShow)
    {
        if (_shopPanel == _currentPanel)
        {
            MonoBehaviourSingleton<EventManager>.Instance.HideShopPanel(panelToShow == _curtainPanel);
        }

        if (_curtainPanel == _currentPanel)
        {
            MonoBehaviourSingleton<EventManager>.Instance.HideCurtainPanel();
        }

        if (_giftPanel == _currentPanel)
        {
            MonoBehaviourSingleton<EventManager>.Instance.HideGiftPanel();
        }

        // When the target is the game modes panel, ShowGameModesPanel fires here.
        if (_gameModesPanel == panelToShow)
        {
            MonoBehaviourSingleton<EventManager>.Instance.ShowGameModesPanel();
        }

        for (int i = 0; i < _allCanvasPanels.Count; i++)
        {
            FunctionsExtension.HidePanel(_allCanvasPanels[i]);
        }

    }

    /// <summary>
    /// Central panel switch. Forward moves (_isBack false) push the outgoing panel onto the
    /// history; Evt_Back passes true so its pop is not undone by a push. Example: end → game modes
    /// → practice leaves the history as [end, game modes, null]; Back then shows game modes and
    /// leaves [end, null, null].
    /// </summary>
    private void ShowPanel(CanvasGroup panelToShow, bool _isBack = false)
    {

        // Shows the panel's GameObject name as the description heading.
        DescriptionPanelText.text = panelToShow.name;


        HideAllPanels(panelToShow);


        // The back bar is shown here only if it is hidden, and again unconditionally below after
        // the fade starts. The end, game and start branches then hide it, so those screens never
        // show a back button.
        if (!_backPanel.interactable)
        {
            FunctionsExtension.ShowPanel(_backPanel);
        }

        // When all slots are full, the outgoing panel is not recorded. The very first screen has
        // no current panel to push.
        if(!_isBack && _currentPanel!=null)
        {
            for(int i=0;i< MAX_DEPTH_PANELS;i++)
            {
                if(_prevPanel[i]==null)
                {
                    _prevPanel[i] = _currentPanel;
                    break;
                }
            }
        }

        // Set before broadcasting so the enum reflects the new panel.
        _currentPanel = panelToShow;

        BroadcastCurrentPanelEnum();



        // The game panel appears at once; all other panels fade in over 0.15 seconds.
        if (panelToShow == _gamePanel)
        {
            FunctionsExtension.ShowPanel(_currentPanel);
        }
        else
        {
            FunctionsExtension.FadeIn(_currentPanel, this, 0.15f);
        }
      

        
        FunctionsExtension.ShowPanel(_backPanel);



        // Reaching the end panel wipes the whole history, making it the root of navigation;
        // ShowEndPanel is told whether the player arrived by going back.
        if (_currentPanel == _endPanel)
        {
            ClearPreviousPanels();
            MonoBehaviourSingleton<EventManager>.Instance.ShowEndPanel(_isBack);

            // Runs on every arrival at the end panel; the popup itself appears only once.
            CheckIfHave100Diamonds();

        }
        else if (_currentPanel == _gamePanel)
        {
            // During play the back bar is hidden and the diamond counter fades in.
            FunctionsExtension.HidePanel(_backPanel);
            FunctionsExtension.FadeIn(_diamondPanel, this, 0.15f);
        }
        else if(_currentPanel == _startPanel)
        {
            FunctionsExtension.HidePanel(_backPanel);
        }
        else if(_currentPanel == _curtainPanel)
        {
            FunctionsExtension.FadeIn(_diamondPanel, this, 0.15f);
            MonoBehaviourSingleton<EventManager>.Instance.ShowCurtainPanel();
        }
        else if (_currentPanel == _shopPanel)
        {
            // On a forward entry into the shop, the caller raises ShowShopPanel with its own
            // flags; only a return via Back raises it here.
            if(_isBack == true)
            {
                MonoBehaviourSingleton<EventManager>.Instance.ShowShopPanel(true, false);
            }
        
        }
        else if (_currentPanel == _giftPanel)
        {
            FunctionsExtension.FadeIn(_diamondPanel, this, 0.15f);
        }
    }

    #region broadcast what panel is curently showed

    /// <summary>
    /// Turns the current panel's name into a PANELS value for listeners. The three single-mode
    /// panels all report gamemodes. Any name not listed, such as StartPanel or SHARE, reports end.
    /// </summary>
    private void BroadcastCurrentPanelEnum()
    {
        PANELS panel;
        switch (_currentPanel.name)
        {
            case "EndPanel":
                panel = PANELS.end;
                break;
            case "CHALLENGE":
                panel = PANELS.challenge;
                break;
            case "GamePanel":
                panel = PANELS.game;
                break;
            case "FREE GIFT":
                panel = PANELS.gift;
                break;
            case "PRACTICE":
                panel = PANELS.practice;
                break;
            case "SETTINGS":
                panel = PANELS.settings;
                break;
            case "HATS":
                panel = PANELS.hats;
                break;
            case "GAME MODES":
                panel = PANELS.gamemodes;
                break;
            case "NEW HAT":
                panel = PANELS.newhat;
                break;
            case "AVOID RED":
                panel = PANELS.gamemodes;
                break;
            case "STAY IN WHITE":
                panel = PANELS.gamemodes;
                break;
            case "FOLLOW GREEN":
                panel = PANELS.gamemodes;
                break;
            default:
                panel = PANELS.end;
                break;
        }

        MonoBehaviourSingleton<EventManager>.Instance.PanelSwitched(panel);
    }
    #endregion
    /// <summary>
    /// With _orJustOne true, removes only the most recent entry and returns at once, leaving the
    /// back bar as it is; if the history is already empty, it falls through and hides the back bar.
    /// With false, every slot is emptied and the back bar is hidden.
    /// </summary>
    private void ClearPreviousPanels(bool _orJustOne=false)
    {
        if (_orJustOne)
        {
            for (int i = MAX_DEPTH_PANELS-1; i >=0; i--)
            {
                if (_prevPanel[i] != null)
                {
                    _prevPanel[i] = null;
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < MAX_DEPTH_PANELS; i++)
            {
                _prevPanel[i] = null;
            }
        }

        FunctionsExtension.HidePanel(_backPanel);
  
    }

    #endregion

    #region UI buttons events

    /// <summary>
    /// Only raises the endless ready event; the panel change comes back through
    /// EndlessReadyToStartUI.
    /// </summary>
    public void Evt_PlayGame()
    {
        MonoBehaviourSingleton<EventManager>.Instance.ReadyToStartEndlessEvent();
    }

    public void Evt_ShowGameModesPanel()
    {
        ShowPanel(_gameModesPanel);
    }

    public void Evt_ShowChallengeModePanel()
    {
        ShowPanel(_challengeModePanel);
    }

    public void Evt_StartChallenge()
    {
        ShowPanel(_gamePanel);
    }

    public void Evt_ShowPracticeModePanel()
    {
        ShowPanel(_practiceModePanel);
    }

    public void Evt_ShowAvoidRedModePanel()
    {
        ShowPanel(_avoidRedModePanel);
    }

    public void Evt_ShowStayInWhiteModePanel()
    {
        ShowPanel(_stayInWhiteModePanel);
    }

    public void Evt_ShowStayInGreenModePanel()
    {
        ShowPanel(_stayInGreenModePanel);
    }


    /// <summary>
    /// ShowShopPanel is raised after ShowPanel, so it follows the hide events from HideAllPanels.
    /// The argument is passed as the first flag and the second flag is true here, while a return
    /// via Back passes false.
    /// </summary>
    public void Evt_ShowShopPanel(bool isCurrentHatOrKing)
    {
        ShowPanel(_shopPanel);
        MonoBehaviourSingleton<EventManager>.Instance.ShowShopPanel(isCurrentHatOrKing, true);

    }

    public void Evt_ShowCurtainPanel()
    {
        ShowPanel(_curtainPanel);
    }

    public void Evt_ShowSharePanel()
    {
        ShowPanel(_sharePanel);
    }

    public void Evt_ShowSettingsPanel()
    {
        ShowPanel(_settingsPanel);
    }

    /// <summary>
    /// giftType is the integer value of a GIFT member. For GIFT.ad the reward goes through an ad:
    /// when offline, a message is shown and the method stops; otherwise the loading panel starts
    /// the countdown that shows the ad once it is loaded. GIFT.normal_gift asks EventManager to
    /// show the gift panel directly; other values only record _giftTypeUI.
    /// </summary>
    public void Evt_ShowGiftPanel(int giftType)
    {
        _giftTypeUI = (GIFT)giftType;
        if (giftType==(int)GIFT.ad)
        {
            if(!CheckNetworkConnection())
            {
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Connect to Internet to receive award for watching ad.");
                return;
            }

            ToggleLoadingPanel();
            // Subscribing before the ad request means any grant raised from then on reaches
            // HandleAdClosed.
            EventManager.AdRewardGrantedEvent += HandleAdClosed;
            MonoBehaviourSingleton<EventManager>.Instance.AdClicked(AdRewardType.GETREWARD);

        }

        if (giftType == (int)GIFT.normal_gift)
        {
            MonoBehaviourSingleton<EventManager>.Instance.ShowGiftPanel(_giftTypeUI);

        }
        

    }
    /// <summary>
    /// Handler for ShowGiftPanelEvent. For an ad gift the loading panel is toggled; if it is
    /// showing, this hides it and stops the countdown.
    /// </summary>
    private void ShowGiftPanel(GIFT gift)
    {
        
        if(gift==GIFT.ad)
        {
            ToggleLoadingPanel();
        }
        ShowPanel(_giftPanel);
        // Runs after ShowPanel and hides the back bar that ShowPanel just showed, so the gift
        // screen has no back button.
        HideBackPanel();
    }

    /// <summary>
    /// Pops the newest history entry and shows it with _isBack true so nothing is pushed in its
    /// place; if the history is empty, only an error is logged.
    /// </summary>
    public void Evt_Back()
    {
        for(int i = MAX_DEPTH_PANELS - 1; i >=0; i--)
        {
            if(_prevPanel[i]!=null)
            {
                CanvasGroup cg = _prevPanel[i];
                _prevPanel[i] = null;
                ShowPanel(cg,true);
                return;
            }     
        }
        Debug.LogError(" There is no way to go back! \n There shouldn/t be a back button");

    }

    /// <summary>
    /// Raises the pause event, then shows the pause overlay on top of the game panel without
    /// touching the current panel or the history.
    /// </summary>
    public void Evt_Pause()
    {
        MonoBehaviourSingleton<EventManager>.Instance.PauseGameEvent();
        FunctionsExtension.ShowPanel(_pausePanel);
    }

    public void Evt_UnPause()
    {
        MonoBehaviourSingleton<EventManager>.Instance.UnPauseGameEvent();
        FunctionsExtension.HidePanel(_pausePanel);
    }

    /// <summary>
    /// Both parts of the update popup fade out together over half a second.
    /// </summary>
    public void Evt_OkButtonOnNewUpdatePopup()
    {
        FunctionsExtension.FadeOut(_NewUpdatePanel, this, 0.5f);
        FunctionsExtension.FadeOut(_NewUpdatePanelBG, this, 0.5f);
    }



    #endregion
    #region Events Methods

    /// <summary>
    /// When a boost ends, the start panel is shown directly rather than through ShowPanel, so the
    /// current panel and the history stay unchanged.
    /// </summary>
    private void EventManager_PlayerBoostDeactivatedEvent()
    {
        FunctionsExtension.ShowPanel(_startPanel);
    }

    private void PlayerChangedScore(int points)
    {
        ScoreText.text = points.ToString();
    }

    /// <summary>
    /// Fades out the in-game display. The save-me offer fades in only in endless mode while
    /// Player.IsDeadOnce is false.
    /// </summary>
    private void PlayerIsDead()
    {

        FunctionsExtension.FadeOut(_gamePanel, this, 0.15f);
        FunctionsExtension.FadeOut(_diamondPanel, this, 0.15f);
        _TutorialText.gameObject.SetActive(false);

        if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.endless && !MonoBehaviourSingleton<Player>.Instance.IsDeadOnce)
        {
            FunctionsExtension.FadeIn(_saveMePanel, this,0.5f,1f);
        }

    }

    /// <summary>
    /// Restores the in-game display at once without ShowPanel. _currentPanel is still the game
    /// panel, because PlayerIsDead only faded it out.
    /// </summary>
    private void PlayerIsSaved()
    {
        FunctionsExtension.ShowPanel(_gamePanel);
        FunctionsExtension.ShowPanel(_diamondPanel);
    }

 
    /// <summary>
    /// Two-step route from the 100-diamond popup into the curtain panel: the shop opens first, and
    /// 0.05 seconds later GoDirectlyToDressRoom2 switches to the curtain. Example from the end
    /// panel: the history becomes [end, shop], so Back returns to the shop and then to the end
    /// panel.
    /// </summary>
    private void GoDirectlyToDressRoom()
    {
        ShowPanel(_shopPanel);
        MonoBehaviourSingleton<EventManager>.Instance.ShowShopPanel(true, true);
        Invoke("GoDirectlyToDressRoom2", 0.05f);
    }

    private void GoDirectlyToDressRoom2()
    {
        MonoBehaviourSingleton<EventManager>.Instance.HideShopPanel(true);
        ShowPanel(_curtainPanel);
        MonoBehaviourSingleton<EventManager>.Instance.ShowCurtainPanel();
    }

    /// <summary>
    /// Handler for PurchaseWasCompletedEvent; opens the shop with false as its first flag.
    /// </summary>
    private void GoDirectlyToHatKingShop()
    {
        if(_currentPanel != _shopPanel)
        {
            Evt_ShowShopPanel(false);
        }
    }

    

    /// <summary>
    /// The one-time flag is saved before the popup appears, so the popup is never offered again
    /// whatever the player does with it. The callback passed with it is GoDirectlyToDressRoom.
    /// </summary>
    private void CheckIfHave100Diamonds()
    {
        if (MonoBehaviourSingleton<DiamondController>.Instance.GetDiamondCount() >= 100)
        {
            if (!MonoBehaviourSingleton<DataController>.Instance.GetWas100diamondsPopapWasShown())
            {
                MonoBehaviourSingleton<DataController>.Instance.SetWas100diamondsPopapWasShownToTrue();
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("You have 100 diamonds, lets go shopping!", GoDirectlyToDressRoom);
            }
        }
    }

    /// <summary>
    /// Returns to the screen for the current play mode. Endless goes to the end panel, which clears
    /// the history. The other modes return to their own panel, then drop the newest history entry.
    /// Example: game modes → practice → start → game fills the history as [end, game modes,
    /// practice]; showing practice again pushes nothing, because all slots are full, and the pop
    /// removes practice, so Back leads to game modes.
    /// </summary>
    private void ShowUiAfterEndGame()
    {
        HideTexts();
        if(MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode== PLAY_MODE.endless)
        {
            ShowPanel(_endPanel);
        }
        else if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.challenge)
        {
            ShowPanel(_challengeModePanel);
            ClearPreviousPanels(true);
        }
        else if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.practice)
        {
            ShowPanel(_practiceModePanel);
            ClearPreviousPanels(true);
        }
        else if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.avoid_red)
        {
            ShowPanel(_avoidRedModePanel);
            ClearPreviousPanels(true);
        }
        else if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_white)
        {
            ShowPanel(_stayInWhiteModePanel);
            ClearPreviousPanels(true);
        }
        else if (MonoBehaviourSingleton<GameStateManager>.Instance.PlayMode == PLAY_MODE.stay_in_green)
        {
            ShowPanel(_stayInGreenModePanel);
            ClearPreviousPanels(true);
        }

    }

    #endregion

    #region tutorials and practice

    //practices
    private void EventManager_PracticeReadyToStartEvent(int mission)
    {
        ShowPanel(_startPanel);
    }

    private void EventManager_PracticeStartEvent()
    {
        ShowPanel(_gamePanel);
        _TutorialText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Scheduled through Invoke with no delay rather than switching panels inside the event
    /// handler. The shop then opens with both flags true.
    /// </summary>
    private void EventManager_PlayerWonAllLvlsEvent()
    {

        Invoke("invoke_playerWonAllmission", 0f);

    }

    private void invoke_playerWonAllmission()
    {
        ShowPanel(_shopPanel);
        MonoBehaviourSingleton<EventManager>.Instance.ShowShopPanel(true, true);
    }

    #endregion
    #region endless start
    /// <summary>
    /// Starts an endless run at level 1 with a score of zero. The boost offer appears only once the
    /// tutorial has ended, so a first run gets no boost panel.
    /// </summary>
    private void EndlessReadyToStartUI()
    {
        ShowPanel(_startPanel);
        LvlText.gameObject.SetActive(true);
        ScoreText.gameObject.SetActive(true);
        LvlText.text = "LEVEL : 1";
        ScoreText.text = "0";

        if(MonoBehaviourSingleton<DataController>.Instance.GetIsTutorialEnded())
        {
            ReadyBoostPanel();
        }
    }

    /// <summary>
    /// Runs both on the endless start event and when a boost is granted. While the tutorial is
    /// unfinished, the tutorial text starts empty and TutorialTextCoroutine fills it in.
    /// </summary>
    private void EndlessStartUI()
    {
        ShowPanel(_gamePanel);
        FunctionsExtension.HidePanel(_boostPanel);
        FunctionsExtension.HidePanel(_pausePanel);

        if (MonoBehaviourSingleton<DataController>.Instance.GetIsTutorialEnded() == false)
        {
            _TutorialText.gameObject.SetActive(true);
            _TutorialText.text = string.Empty;
            StartCoroutine(TutorialTextCoroutine());
            MonoBehaviourSingleton<EventManager>.Instance.TutorialStarted();
        }
        else
        {
            _TutorialText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The label shows GameStateManager.Lvl plus one; for example, Lvl 2 shows "LEVEL : 3". The
    /// first level-up while the tutorial is unfinished marks the tutorial finished and hides its
    /// text.
    /// </summary>
    private void UILvlUp()
    {
        LvlText.text = "LEVEL : " + (MonoBehaviourSingleton<GameStateManager>.Instance.Lvl + 1).ToString();

        if (MonoBehaviourSingleton<DataController>.Instance.GetIsTutorialEnded() == false)
        {
            _TutorialText.gameObject.SetActive(false);
            MonoBehaviourSingleton<DataController>.Instance.SetTutorialToFinish();
            MonoBehaviourSingleton<EventManager>.Instance.TutorialFinished();
        }
    }

    #endregion

    #region daily challenge start
    private void DailyChallengeStart()
    {
        ShowPanel(_gamePanel);
        _TutorialText.gameObject.SetActive(false);
        _interstitialAdCounter++;
    }


    /// <summary>
    /// Challenge runs show the additional text along with the start panel; HideTexts turns it off
    /// again when the run ends.
    /// </summary>
    private void DailyChallengeReadyToStart()
    {
        ShowPanel(_startPanel);
        AdditionalText.gameObject.SetActive(true);
    }

    #endregion


    private void HideTexts()
    {
        ScoreText.gameObject.SetActive(false);
        LvlText.gameObject.SetActive(false);
        AdditionalText.gameObject.SetActive(false);
    }

    /// <summary>
    /// 30 diamonds is the amount Evt_OnBoostButtonClicked tries to pay, so the image matches the
    /// path the button will take: paying with diamonds or watching an ad. Example: with 29
    /// diamonds, the ad image shows.
    /// </summary>
    private void ReadyBoostPanel()
    {
           
        if(MonoBehaviourSingleton<DiamondController>.Instance.GetDiamondCount()>=30)
        {
            _boostDiamondsImage.SetActive(true);
            _boostAdImage.SetActive(false);
        }
        else
        {
            _boostDiamondsImage.SetActive(false);
            _boostAdImage.SetActive(true);
        }

        FunctionsExtension.ShowPanel(_boostPanel);
        // The spin coroutine ends by itself once the boost panel's GameObject is inactive.
        StartCoroutine(BoostImageAnimation());

    }

    #region Button events

    /// <summary>
    /// Declining the save-me offer raises the hide-elements event first, then the after-death
    /// event.
    /// </summary>
    public void Evt_DenySaveMe()
    {
        MonoBehaviourSingleton<EventManager>.Instance.WhileAfterPlayersDead_HideElements();
        MonoBehaviourSingleton<EventManager>.Instance.WhileafterPlayerDead();
    }

    /// <summary>
    /// Each frame rotates the circle about its own position around −Z, at the curve value times 200
    /// degrees per second. Example: a curve value of 0.5 spins it at 100 degrees per second.
    /// </summary>
    private IEnumerator BoostImageAnimation()
    {
        while (_boostPanel.gameObject.activeSelf)
        {
            yield return new WaitForEndOfFrame();
            _boostTimer += Time.deltaTime / 10;

            _circleBoostImage.transform.RotateAround(_circleBoostImage.transform.position,
                                                                - Vector3.forward,
                                                                _boostCurve.Evaluate(_boostTimer) * Time.deltaTime * 200f);



        }
    }

    private void PauseUI()
    {
    }

    /// <summary>
    /// Only hides the overlay; the unpause itself comes from whoever raised the event.
    /// </summary>
    private void UnPauseUI()
    {
        FunctionsExtension.HidePanel(_pausePanel);
    }

    private void HideBackPanel()
    {
        FunctionsExtension.HidePanel(_backPanel);
    }

    /// <summary>
    /// The back bar fades in here, while HideBackPanel hides it instantly.
    /// </summary>
    private void ShowBackPanel()
    {
        FunctionsExtension.FadeIn(_backPanel, this, 0.15f);

    }

    /// <summary>
    /// Makes the white overlay fully visible at once, then fades it out over 0.56 seconds,
    /// producing a flash.
    /// </summary>
    public void WhiteFlash()
    {
        FunctionsExtension.ShowPanel(_WhitePanel);
        FunctionsExtension.FadeOut(_WhitePanel, this,0.56f);
    }

    /// <summary>
    /// Timeline after the game panel opens: 1 second of empty text, then the first hint pulses, and
    /// 3 seconds later the second hint replaces it.
    /// </summary>
    IEnumerator TutorialTextCoroutine()
    {
        yield return new WaitForSeconds(1f);

        _TutorialText.text = "Avoid bullets";
        FunctionsExtension.PulseGameObject(_TutorialText.gameObject, this, 2,0.05f,1.5f);

        yield return new WaitForSeconds(3f);
        _TutorialText.text = "Make full circles";
        FunctionsExtension.PulseGameObject(_TutorialText.gameObject, this, 2, 0.05f, 1.5f);
    }
    #region Ads
    /// <summary>
    /// Subscribes only after the network check. If the device is offline, the game moves to the
    /// after-death flow.
    /// </summary>
    public void Evt_OnSaveMeAdButtonClicked()
    {
        // Recorded first, so the failure and timeout messages can choose the save-me wording and
        // the unpause callback.
        _currentRewardType = AdRewardType.SAVEME;
        if (!CheckNetworkConnection())
        {
            MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Connect to Internet to continue by watching ad.", MonoBehaviourSingleton<EventManager>.Instance.WhileafterPlayerDead);
            return;
        }
        EventManager.AdRewardGrantedEvent += HandleAdClosed;
        ToggleLoadingPanel();
        // The game is paused through SkullController while the ad runs; HandleAdClosed or a
        // failure message unpauses it.
        MonoBehaviourSingleton<SkullController>.Instance.PauseGame();

        MonoBehaviourSingleton<EventManager>.Instance.AdClicked(AdRewardType.SAVEME);
        MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.SAVEME);

    }

    /// <summary>
    /// Diamonds come first: if 30 can be paid, the boost is granted at once through HandleAdClosed
    /// with no ad, and DiamondBoost is raised. Otherwise an online device takes the same ad path as
    /// save-me.
    /// </summary>
    public void Evt_OnBoostButtonClicked()
    {


        _currentRewardType = AdRewardType.BOOST;

        if (MonoBehaviourSingleton<DiamondController>.Instance.CheckIfPossibleAndPayAmount(30))
        {
            // No subscription exists on this path; removing a handler that was never added leaves
            // a C# event unchanged. The call still hides the loading panel and resets the reward
            // type.
            HandleAdClosed(AdRewardType.BOOST);
            MonoBehaviourSingleton<EventManager>.Instance.DiamondBoost();
        }
        else
        {
            if (!CheckNetworkConnection())
            {
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Connect to Internet to \nactivate headstart!");
                return;
            }
            ToggleLoadingPanel();
            EventManager.AdRewardGrantedEvent += HandleAdClosed;
            MonoBehaviourSingleton<EventManager>.Instance.AdClicked(AdRewardType.BOOST);
            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.BOOST);
        }     
    }

    /// <summary>
    /// Pauses only during live, unboosted play: data loaded, the game panel current, no boost,
    /// start or save-me panel showing, and the player alive.
    /// </summary>
    private void OnApplicationFocus()
    {
        if (MonoBehaviourSingleton<GameStateManager>.Instance.DataWasInitialized && 
            _currentPanel == _gamePanel &&
            !_boostPanel.interactable &&
            !_startPanel.interactable &&
            !MonoBehaviourSingleton<Player>.Instance.IsBoosted &&
            !_saveMePanel.interactable && 
            MonoBehaviourSingleton<Player>.Instance.IsPlayerAlive)
        {
            MonoBehaviourSingleton<EventManager>.Instance.PauseGameEvent();
            FunctionsExtension.ShowPanel(_pausePanel);
        }


    }

    /// <summary>
    /// True on the game or start panel, the two in-run screens.
    /// </summary>
    public bool CheckCurrentPanel()
    {
        if(_currentPanel == _gamePanel || _currentPanel == _startPanel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Flips the loading panel. Hiding it stops the running countdown and stores a fresh, unstarted
    /// countdown, so a later StopCoroutine has an instance to target. Showing it clears AdManager's
    /// failure flag and retry count, then starts a new countdown, which may request and show the ad
    /// itself.
    /// </summary>
    public void ToggleLoadingPanel()
    {


        if (MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel.interactable)
        {
            StopCoroutine(_LoadingCoroutine);
            _LoadingCoroutine = CountdownToError();
            FunctionsExtension.HidePanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);
        }
        else
        {

            FunctionsExtension.ShowPanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);

            MonoBehaviourSingleton<AdManager>.Instance.SetAdFailed(false);
            MonoBehaviourSingleton<AdManager>.Instance.ResetVideoAdRetries();

            _LoadingCoroutine = CountdownToError();
            StartCoroutine(_LoadingCoroutine);
        }
    }

    /// <summary>
    /// Same as the hiding half of ToggleLoadingPanel, but it runs regardless of whether the loading
    /// panel is showing.
    /// </summary>
    public void DisableLoadingPanel()
    {
        StopCoroutine(_LoadingCoroutine);
        _LoadingCoroutine = CountdownToError();
        FunctionsExtension.HidePanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);
    }

    /// <summary>
    /// Shows or hides the loading panel without starting or stopping the countdown, so no timeout
    /// message follows.
    /// </summary>
    public void SetSpecialLoadingPanel(bool bValue)
    {
        if(bValue)
        {
            FunctionsExtension.ShowPanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);
        }
        else
        {

            FunctionsExtension.HidePanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);
        }
    }

    /// <summary>
    /// Grant handler; it unsubscribes itself first, so one subscription pays out one reward. SAVEME
    /// revives the player, unpauses the skulls and then shows the pause overlay, so play resumes
    /// through Evt_UnPause. GETREWARD opens the ad gift panel. BOOST grants the boost and plays its
    /// sound 0.1 seconds later. Afterwards any countdown is stopped, the loading panel hidden and
    /// the reward type reset.
    /// </summary>
    public void HandleAdClosed(AdRewardType rewardType)
    {
        EventManager.AdRewardGrantedEvent -= HandleAdClosed;

        switch (rewardType)
        {
            case AdRewardType.SAVEME:
                MonoBehaviourSingleton<EventManager>.Instance.PlayerIsSaved();
                MonoBehaviourSingleton<SkullController>.Instance.UnPauseGame();
                Evt_Pause();
                FunctionsExtension.HidePanel(_saveMePanel);
                break;

            case AdRewardType.GETREWARD:
                MonoBehaviourSingleton<EventManager>.Instance.ShowGiftPanel(GIFT.ad);
                break;

            case AdRewardType.BOOST:
                MonoBehaviourSingleton<EventManager>.Instance.PlayerIsBoosted();
                FunctionsExtension.HidePanel(_boostPanel);
                Invoke("Invoke_BoostSound",0.1f);
                break;
        }

        // Null when no countdown was ever created, as with a boost paid in diamonds before any ad.
        if (_LoadingCoroutine != null)
        {
            StopCoroutine(_LoadingCoroutine);
        }

        _LoadingCoroutine = CountdownToError();
        FunctionsExtension.HidePanel(MonoBehaviourSingleton<CustomPanelsController>.Instance.LoadingPanel);
        _currentRewardType = AdRewardType.NULL;
    }

    private void Invoke_BoostSound()
    {
        MonoBehaviourSingleton<AudioManager>.Instance.EventManager_PlayerIsBoostedEvent();
    }

    public bool CheckNetworkConnection()
    {
        // Either local-network or carrier-data reachability counts as online; NotReachable returns
        // false.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only when AdManager has flagged the ad as failed. It shows the not-completed message,
    /// with the skulls unpaused afterwards for save-me, hides the loading panel and drops the grant
    /// subscription. The reward type is reset either way.
    /// </summary>
    public void AdWatchedFailed()
    {

        if(MonoBehaviourSingleton<AdManager>.Instance.GetAdFailed() == true)
        {
            if (_currentRewardType == AdRewardType.SAVEME)
            {
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("You have not completed the video.", MonoBehaviourSingleton<SkullController>.Instance.UnPauseGame);
            }
            else if (_currentRewardType == AdRewardType.BOOST)
            {
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("You have not completed the video.");
            }
            else
            {
                MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("You have not completed the video.");
            }
           
            
            DisableLoadingPanel();
            EventManager.AdRewardGrantedEvent -= HandleAdClosed;

            
        }
        _currentRewardType = AdRewardType.NULL;

    }

    /// <summary>
    /// Shows or hides every arrow object together.
    /// </summary>
    public void SetArrowsActive(bool bValue)
    {
        if(bValue)
        {
            foreach(GameObject item in _Arrows)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in _Arrows)
            {
                item.SetActive(false);
            }
        }
    }
    #endregion
    #region ad loading

    /// <summary>
    /// Runs while the loading panel is up. It requests a video if none is loaded, then checks up to
    /// three times, one second apart. A loaded video that is not already playing is shown using
    /// AdManager's own RewardType, where NULL or an unknown value falls back to GETREWARD; the
    /// coroutine then ends with the loading panel still up. Example: if nothing loads, the checks
    /// at 0, 1 and 2 seconds fail, and i reaches 3 after the third wait.
    /// </summary>
    private IEnumerator CountdownToError()
    {    
        int i = 0;

        if (!MonoBehaviourSingleton<AdManager>.Instance.IsRewardVideoLoaded())
        {
            MonoBehaviourSingleton<AdManager>.Instance.RequestVideoAd();
        }

        while (i < TIME_S_AMOUNT_TO_AD_FAILED)
        {
            if (MonoBehaviourSingleton<AdManager>.Instance.IsRewardVideoLoaded() && !MonoBehaviourSingleton<AdManager>.Instance.IsRewardVideoBeingWatched())
            {

                switch (MonoBehaviourSingleton<AdManager>.Instance.RewardType)
                {
                    case AdRewardType.NULL:
                        {
                            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.GETREWARD);
                            break;
                        }

                    case AdRewardType.SAVEME:
                        {
                            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.SAVEME);
                            break;
                        }

                    case AdRewardType.BOOST:
                        {
                            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.BOOST);
                            break;
                        }

                    case AdRewardType.GETREWARD:
                        {
                            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.GETREWARD);
                            break;
                        }

                    default:
                        {
                            MonoBehaviourSingleton<AdManager>.Instance.ShowVideoAdvert(AdRewardType.GETREWARD);
                            break;
                        }
                }
               
               break;
            }
            i++;
            yield return new WaitForSeconds(1f);

            // Timeout: the message follows _currentRewardType, and for save-me the skulls are
            // unpaused afterwards. ToggleLoadingPanel hides the loading panel that is still
            // showing, then the grant subscription is dropped.
            if (i >= TIME_S_AMOUNT_TO_AD_FAILED)
            {
                if (_currentRewardType == AdRewardType.SAVEME)
                {
                    MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Ad couldn't be downloaded.", MonoBehaviourSingleton<SkullController>.Instance.UnPauseGame);
                }
                else if (_currentRewardType == AdRewardType.BOOST)
                {
                    MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Ad couldn't be downloaded.");
                }
                else
                {
                    MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel("Ad couldn't be downloaded.");
                }

                ToggleLoadingPanel();
                EventManager.AdRewardGrantedEvent -= HandleAdClosed;
            }
        }

    }
    #endregion


    #endregion
}
