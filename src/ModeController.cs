/*
 * Builds and maintains the level-select grids for the four play modes, each held in its own
 * ModesContainer. Start only sizes each mode's button array from GameStateManager. When
 * DataWasInitializedEvent fires, every mode loads its finished-level flags from DataController,
 * fills its scroll panel with one button per level, and unlocks the levels already finished plus
 * the next one. A button click records the chosen level in the container and raises the matching
 * ReadyToStart event. A later won-level event uses that recorded index to save progress, refresh
 * the counter, and either unlock the next button with a coroutine animation or finish the mode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public class ModeController : MonoBehaviourSingleton<ModeController> {

    [SerializeField] private GameObject ButtonPrefab;
    /// <summary>
    /// ScrollPanel, RewardImage and CountLvlsText are all indexed by the mode's enum value minus
    /// PLAY_MODE.practice, so their inspector order must follow the enum order starting at
    /// practice.
    /// </summary>
    [SerializeField] private GameObject[] ScrollPanel;
    [SerializeField] private GameObject[] RewardImage;
    [SerializeField] private Text[] CountLvlsText;
    /// <summary>
    /// Both coroutines multiply their shrink-back speed by this curve, sampled at i/100, from 0 to
    /// 0.99.
    /// </summary>
    public AnimationCurve greenCircleCurve;

    /// <summary>
    /// Each container carries its mode's level count, button array, finished flags and the index of
    /// the last clicked level.
    /// </summary>
    private ModesContainer _practice = new ModesContainer(PLAY_MODE.practice);
    private ModesContainer _avoidRed = new ModesContainer(PLAY_MODE.avoid_red);
    private ModesContainer _stayWhite = new ModesContainer(PLAY_MODE.stay_in_white);
    private ModesContainer _stayGreen = new ModesContainer(PLAY_MODE.stay_in_green);


    // Indexes of Array are indexes for status of button.
    // 0 - non playable
    // 1 - playable 
    [SerializeField]
    private Sprite[] ButtonStates = new Sprite[2];

    /// <summary>
    /// Buttons are not built here, only their arrays sized, because finished flags come from
    /// DataController and are read after DataWasInitializedEvent.
    /// </summary>
    void Start()
    {
        // prepare LISTS
        InitTable(_practice);
        InitTable(_avoidRed);
        InitTable(_stayWhite);
        InitTable(_stayGreen);

        // Make object initialized
        EventManager.Instance.ClassWasInitialized(this.name);

        EventManager.DataWasInitializedEvent += WaitForDataLoad;
        EventManager.PlayerWonPracticeLevelEvent += EventManager_PlayerWonPracticeLevelEvent;
        EventManager.PlayerWonAvoidRedLevelEvent += EventManager_PlayerWonAvoidRedLevelEvent;
        EventManager.PlayerWonStayInWhiteLevelEvent += EventManager_PlayerWonStayInWhiteLevelEvent;
        EventManager.PlayerWonStayInGreenLevelEvent += EventManager_PlayerWonStayInGreenLevelEvent;
    }

    #region InitFunctions
    // Make arrays from lvls amount in standard practice modes
    private void InitTable(ModesContainer c) {
        c._lvlsCount = GameStateManager.Instance.GetLvlsCountInGameMode(c.type);
        // This length decides how many buttons CombineButtonsToActions instantiates, so InitTable
        // must run before data load.
        c.LvlsButtons = new Button[c._lvlsCount];
    }

    private void InitTableAfterDataLoad(ModesContainer c) {
        // get all status list for practice list
        c.LvlsStatus = DataController.Instance.GetPlayModeLevelsFinishedArray(c.type);

        // set count of done labels
        CountLvlsText[(int)c.type - (int)PLAY_MODE.practice].text = DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(c.type).ToString() + "/" + c._lvlsCount.ToString();

        // A mode already fully won at load has its reward image hidden, matching what the win
        // handler does on the final level.
        if (DataController.Instance.GetWonAllLevelsInGameMode(c.type))
        {
            RewardImage[(int)c.type - (int)PLAY_MODE.practice].SetActive(false);
        }
    }
    #endregion
    #region WaitForDataToLoad
    private void WaitForDataLoad() {
        CombineButtonsToActions(_practice);
        CombineButtonsToActions(_avoidRed);
        CombineButtonsToActions(_stayWhite);
        CombineButtonsToActions(_stayGreen);
    }
    #endregion
    #region MessagesFunctions
    // wait for events to invoke actions

    private void EventManager_PlayerWonPracticeLevelEvent() {
        EventManager_PlayerWonLevelEvent(_practice);
    }

    private void EventManager_PlayerWonAvoidRedLevelEvent() {
        EventManager_PlayerWonLevelEvent(_avoidRed);
    }

    private void EventManager_PlayerWonStayInWhiteLevelEvent() {
        EventManager_PlayerWonLevelEvent(_stayWhite);
    }

    private void EventManager_PlayerWonStayInGreenLevelEvent() {
        EventManager_PlayerWonLevelEvent(_stayGreen);
    }

    /// <summary>
    /// _currentLevel must hold the level last started through ButtonClicked, since it indexes both
    /// LvlsStatus and the save call.
    /// </summary>
    private void EventManager_PlayerWonLevelEvent(ModesContainer c) {
        // Replaying an already finished level changes nothing, so saving, counting and unlocking
        // happen once per level.
        if (c.LvlsStatus[c._currentLevel] == false) {
            // Change status of this level
            c.LvlsStatus[c._currentLevel] = true;

            // Save data
            DataController.Instance.SetFinishedLevelInGameMode(c._currentLevel, c.type);

            // Count Done lvls and display text
            CountLvlsText[(int)c.type - (int)PLAY_MODE.practice].text = DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(c.type).ToString() + "/" + c._lvlsCount.ToString();
            // After the increment, _currentLevel points at the next level. With 10 levels, winning
            // index 9 gives 10, which equals the count and takes the final-level branch. Winning
            // index 4 gives 5, which unlocks button 5 with animation and shows the circle on
            // button 4.
            c._currentLevel++;

            // Unlock next level if it's not a last one otherwise Invoke event to UI
            if (c._currentLevel == GameStateManager.Instance.GetLvlsCountInGameMode(c.type)) {
                // THANK YOU PANEL
                if (!DataController.Instance.GetWonAllLevelsInGameMode(c.type)) {
                    // The branch runs only while DataController does not report the mode as fully
                    // won.
                    StartCoroutine(InvokeWonAllEvent(c.type));
                    RewardImage[(int)c.type - (int)PLAY_MODE.practice].SetActive(false);
                    // The last button has no successor to unlock, so its circle (child 1) is shown
                    // directly.
                    c.LvlsButtons[c._currentLevel - 1].transform.GetChild(1).gameObject.SetActive(true);
                }
            } else {
                UnlockButton(c, c._currentLevel);
            }
        }
    }

    /// <summary>
    /// Waits one fixed step, then raises the won-all event for the given mode. A mode outside the
    /// four listed raises nothing.
    /// </summary>
    private IEnumerator InvokeWonAllEvent(PLAY_MODE mode) {
        yield return new WaitForFixedUpdate();
        if (mode == PLAY_MODE.practice) {
            EventManager.Instance.PlayerWonAllPracticeLvls();
        } else if (mode == PLAY_MODE.avoid_red) {
            EventManager.Instance.PlayerWonAllAvoidRedLvls();
        } else if (mode == PLAY_MODE.stay_in_white) {
            EventManager.Instance.PlayerWonAllStayInWhiteLvls();
        } else if (mode == PLAY_MODE.stay_in_green) {
            EventManager.Instance.PlayerWonAllStayInGreenLvls();
        }
    }
    #endregion
    #region ButtonPrefab
    /// <summary>
    /// Reads the saved data first, because the unlock steps below depend on the finished count.
    /// Buttons start with the locked sprite and their child 0 hidden.
    /// </summary>
    private void CombineButtonsToActions(ModesContainer c) {
        InitTableAfterDataLoad(c);

        // first of all create the amount which i need
        for (int i = 0; i < c.LvlsButtons.Length; i++) {
            // Play mode is some kind of prefix for Scroll panel where I will hold all buttons for proper Mode.

            GameObject go = Instantiate(ButtonPrefab);

            // Changing some serious stuff otherwise wouldn't work propertly
            go.transform.SetParent(ScrollPanel[(int)c.type - (int)PLAY_MODE.practice].transform);
            go.GetComponent<Image>().sprite = ButtonStates[0];
            go.transform.localScale = Vector3.one;
            go.transform.GetComponentInChildren<Text>().text = "LEVEL " + (i + 1).ToString();
            go.transform.GetChild(0).gameObject.SetActive(false);

            // add button into list
            c.LvlsButtons[i] = go.GetComponent<Button>();
            // A copy is needed because the for-loop variable is shared by all iterations, so each
            // delegate would otherwise see the final value of i.
            int n = i;
            // Add listener with animation
            c.LvlsButtons[n].onClick.AddListener( delegate {ButtonClicked(c, n); });
        }

        // Lowers the panel's bottom edge to fit the grid. The integer part truncates: with 40
        // levels, -(12)/3*50 = -200, and 41 levels gives the same. Spacing 10 and paddings of 10
        // then give -200 - 133.33 - 20 = -353.33.
        ScrollPanel[(int)c.type - (int)PLAY_MODE.practice].GetComponent<RectTransform>().offsetMin = new Vector2(0, -(c._lvlsCount - 28) / 3 * (50) - (ScrollPanel[(int)c.type - (int)PLAY_MODE.practice].GetComponent<GridLayoutGroup>().spacing.y * c._lvlsCount / 3) - ScrollPanel[(int)c.type - (int)PLAY_MODE.practice].GetComponent<GridLayoutGroup>().padding.top - ScrollPanel[(int)c.type - (int)PLAY_MODE.practice].GetComponent<GridLayoutGroup>().padding.bottom);

        // unlock all buttons which was already played
        for (int i = 0; i < DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(c.type); i++) {
            UnlockButton(c, i, false);
        }

        // unlock 1 then after players win new level.
        if (DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(c.type) != c._lvlsCount)
        {
            UnlockButton(c, DataController.Instance.GetAcquiredFinishedGameModeLevelsAmount(c.type), false); // Just Unlock not animating
        } else {
            // With every level finished there is no next button, so only the last button's circle
            // is shown.
            c.LvlsButtons[c._lvlsCount - 1].transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only ButtonClicked sets _currentLevel, which tells the win handler which level was played.
    /// </summary>
    private void ButtonClicked(ModesContainer c, int nr) {

        if (c.type == PLAY_MODE.avoid_red) {
            EventManager.Instance.ReadyToStartAvoidRed(nr);
        } else if (c.type == PLAY_MODE.stay_in_white) {
            EventManager.Instance.ReadyToStartStayInWhite(nr);
        } else if (c.type == PLAY_MODE.stay_in_green) {
            EventManager.Instance.ReadyToStartStayInGreen(nr);
        } else if (c.type == PLAY_MODE.practice){
            EventManager.Instance.ReadyToStartPractice(nr);
        }

        c._currentLevel = nr;
    }

    // Unlock button and previous one(next level button)
    private void UnlockButton(ModesContainer c, int nr, bool animate = true) {
        // first find previous one(next level button) and unlock it
        if (nr != 0) {
            // unlock circle

            if (animate)
            {
                // For nr above 0, the circle (child 1) of button nr-1 is shown, marking the
                // previous level as done. Level 0 has no predecessor.
                StartCoroutine(AnimateGreenCircle(c.LvlsButtons[nr - 1].transform.GetChild(1).gameObject));
            }
            else
            {
                c.LvlsButtons[nr-1].transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        // then unlock actual one
        if (animate)
        {
            // In the animated path the button becomes clickable only partway through
            // AnimateButton, not at once.
            StartCoroutine(AnimateButton(c.LvlsButtons[nr].gameObject));
        }
        else
        {
            // This path applies the same end state as AnimateButton, without motion.
            c.LvlsButtons[nr].interactable = true;
            c.LvlsButtons[nr].GetComponent<Image>().sprite = ButtonStates[1];
            c.LvlsButtons[nr].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    #endregion
    #region Animation
    // Coroutine responsible for animation of unlocking button
    private IEnumerator AnimateGreenCircle(GameObject circle) {
        // Activates the circle after 0.1 s, then runs 20 fixed steps growing it toward scale 2 and
        // 100 steps shrinking it back toward 1.
        int speed = 20;

        yield return new WaitForSeconds(0.1f);

        circle.SetActive(true);

        // Things go big!
        for (int i = 0; i < 20; i++)
        {
            // MoveTowards never passes its target, so the scale stops at 2 even if the steps would
            // overshoot.
            circle.transform.localScale = Vector3.MoveTowards(circle.transform.localScale, Vector3.one * 2f, Time.deltaTime * speed);
            yield return new WaitForFixedUpdate();
        }

        // Things go normal again
        for (int i = 0; i < 100; i++)
        {
            circle.transform.localScale = Vector3.MoveTowards(circle.transform.localScale, Vector3.one, Time.deltaTime * speed * 2f * greenCircleCurve.Evaluate(i / 100f));
            yield return new WaitForFixedUpdate();
        }
    }

    // Coroutine responsible for animation of unlocking button
    private IEnumerator AnimateButton(GameObject b) {
        // Grows the button to 1.2, shakes it, swaps in the playable sprite and mark, waits 20
        // fixed steps, then shrinks it back to scale 1.
        int speed = 20;
        yield return new WaitForSeconds(0.1f);

        // Things go big!
        for (int i = 0; i < 20; i++)
        {
            b.transform.localScale = Vector3.MoveTowards(b.transform.localScale, Vector3.one * 1.2f, Time.deltaTime * speed);
            yield return new WaitForFixedUpdate();
        }

        // Shake rattle and roll!
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForFixedUpdate();
            b.transform.Rotate(Vector3.forward, 2f);
        }
        // The rotations sum to zero: +6, then twice (-12, +12), then -6 degrees, so the button
        // ends at its starting angle.
        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForFixedUpdate();
                b.transform.Rotate(-Vector3.forward, 4f);
            }
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForFixedUpdate();
                b.transform.Rotate(Vector3.forward, 4f);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForFixedUpdate();
            b.transform.Rotate(-Vector3.forward, 2f);
        }
        // Set image in button active and show its mark
        b.GetComponent<Image>().sprite = ButtonStates[1];
        // The button is usable from this point, while it is still enlarged.
        b.transform.GetChild(0).gameObject.SetActive(true);

        // make it clickable
        b.GetComponent<Button>().interactable = true;

        // little wait
        for (int i = 0; i < 20; i++)
        { 
            yield return new WaitForFixedUpdate();

        }

        // Things go normal again
        for (int i = 0; i < 100; i++)
        {
            b.transform.localScale = Vector3.MoveTowards(b.transform.localScale, Vector3.one, Time.deltaTime * speed * 2f * greenCircleCurve.Evaluate(i / 100f));
            yield return new WaitForFixedUpdate();
        }
    }

    #endregion
}
