/*
 * Runs the end-of-run screen that shows the player's score and the stored high score.
 * ReadScoreFromPlayer, raised through SetScoreEvent, compares the score with DataController's high
 * score, stores and posts a new record, and sets the flags that ShowEndPanel, raised through
 * ShowEndPanelEvent, reads to pick a layout. A score should therefore arrive before the panel is
 * shown for that run. When the record was not beaten, Update loops an eight-second cycle that
 * slides and fades the score and high-score elements in turn, and QuickChangeScore jumps within
 * it. Update also pulses every object in _PulsingButtons on a repeating timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndPanelController : MonoBehaviourSingleton<EndPanelController>
{
    /// <summary>
    /// In both arrays index 0 is the heading, 1 the "LEVEL n" line and 2 the number, so each needs
    /// at least three entries.
    /// </summary>
    [SerializeField] private Text[] scoreElementTexts = new Text[3];
    [SerializeField] private Text[] highScoreElementTexts = new Text[3];

    [SerializeField] private GameObject _ScoreElement;
    [SerializeField] private GameObject _HighScoreElement;

    [SerializeField] private GameObject _MuerteLogo;
    [SerializeField] private GameObject _PlayButton;
    [SerializeField] private GameObject _GameModesButton;

    [SerializeField] private GameObject[] _PulsingButtons;

    [SerializeField] private Animator _HighScoreAnimator;

    /// <summary>
    /// Filled by Initialize from the high-score element's starting anchored position, with the
    /// other three set 300 units away from it.
    /// </summary>
    private Vector2 _centerPos = Vector2.zero;
    private Vector2 _upPos = Vector2.zero;
    private Vector2 _rightPos = Vector2.zero;
    private Vector2 _leftPos = Vector2.zero;

    /// <summary>
    /// Each pulse grows for 0.7 s toward scale 2 at 0.2 units per second, then shrinks for 0.7 s
    /// toward 1. In 0.7 s the scale moves at most 0.14, so buttons peak near 1.14 and never reach
    /// 2.
    /// </summary>
    private float _pulseTime = .7f;
    private float _pulsingTimer = 0;
    private float _pulsingSpeed = .2f;

    /// <summary>
    /// Drives the swap cycle in Update: four phases of 2 s each, so one full loop takes 8 s.
    /// </summary>
    private float _scoreTimer = 0;
    private float _scoreMaxTime = 2f;

    /// <summary>
    /// Set true only when the stamp animation of _GameModesButton finishes. ShowEndPanel checks it
    /// to force the logo and buttons visible if stamping did not complete.
    /// </summary>
    private bool _endPanelHasShownSuccessful;

    /// <summary>
    /// Starts true so Update's score/best swap stays off until a score arrives through
    /// ReadScoreFromPlayer.
    /// </summary>
    private bool _isNewHighScore = true;
    /// <summary>
    /// Stays true until the first score arrives; while true, ShowEndPanel shows only the stored
    /// high score.
    /// </summary>
    private bool _isFirstShow = true;

    /// <summary>
    /// Edge flag so the snap steps in phases 1 and 3 of the swap cycle run once per entry instead
    /// of every frame.
    /// </summary>
    private bool _isHsOrScore = true;
    /// <summary>
    /// Tracks which element the swap cycle is bringing to the front; read by outside code through
    /// ShowingHighScore.
    /// </summary>
    private bool _showingHighScore = true;

    public bool ShowingHighScore => _showingHighScore;

    #region Initialization/SetEvents
    private void Start()
    {
        // Initialize must run before either event can arrive, because ShowEndPanel and Update use
        // the positions it computes.
        Initialize();

        EventManager.SetScoreEvent += ReadScoreFromPlayer;
        EventManager.ShowEndPanelEvent += ShowEndPanel;

        // Reports this object's name to EventManager once subscriptions are in place.
        MonoBehaviourSingleton<EventManager>.Instance.ClassWasInitialized(name);
    }

    private void Initialize()
    {
        // Example: a center of (0, 50) gives up (0, 350), right (300, 50) and left (-300, 50).
        _centerPos = _HighScoreElement.GetComponent<RectTransform>().anchoredPosition;
        _upPos = _centerPos + Vector2.up * 300;
        _rightPos = _centerPos + Vector2.right * 300;
        _leftPos = _centerPos + Vector2.left * 300;

        // The score element stays hidden until a non-record score makes ShowEndPanel show it.
        _ScoreElement.SetActive(false);
    }
    #endregion

    private void Update()
    {
        _pulsingTimer += Time.deltaTime;
        // The timer runs from 0 to 1.4 s: grow while it is at most 0.7, shrink while it is at most
        // 1.4, then snap the scale to 1 and restart.
        if (_pulsingTimer <= _pulseTime)
        {
            for (int i = 0; i < _PulsingButtons.Length; i++)
            {
                _PulsingButtons[i].transform.localScale = Vector3.MoveTowards(_PulsingButtons[i].transform.localScale, Vector3.one * 2, Time.deltaTime * _pulsingSpeed);
            }
        }
        else if (_pulsingTimer <= _pulseTime * 2)
        {
            for (int i = 0; i < _PulsingButtons.Length; i++)
            {
                _PulsingButtons[i].transform.localScale = Vector3.MoveTowards(_PulsingButtons[i].transform.localScale, Vector3.one, Time.deltaTime * _pulsingSpeed);
            }
        }
        else
        {
            for (int i = 0; i < _PulsingButtons.Length; i++)
            {
                _PulsingButtons[i].transform.localScale = Vector3.one;
            }
            _pulsingTimer = 0;
        }

        // Phase 1 (0 to 2 s) snaps the high score to the right, faded, with the score fully
        // visible. Phase 2 (2 to 4 s) slides the score left and the high score to center. Phase 3
        // (4 to 6 s) snaps the score to the right. Phase 4 (6 to 8 s) slides it back to center and
        // the high score left. At 8 s the timer wraps to 0.
        if (!_isNewHighScore)
        {
            _scoreTimer += Time.deltaTime;
            if (_scoreTimer < _scoreMaxTime)
            {
                if (_isHsOrScore)
                {
                    _HighScoreElement.GetComponent<RectTransform>().anchoredPosition = _rightPos;
                    _HighScoreElement.GetComponent<CanvasGroup>().alpha = .01f;
                    _ScoreElement.GetComponent<CanvasGroup>().alpha = 1f;
                    highScoreElementTexts[0].transform.localScale = Vector3.one;
                    _showingHighScore = false;
                    _isHsOrScore = false;
                }
            }
            else if (_scoreTimer < _scoreMaxTime * 2)
            {
                SwitchSmoothlyPosition(_ScoreElement, _leftPos);
                SwitchSmoothlyPosition(_HighScoreElement, _centerPos);
                // The outgoing element fades four times faster than the incoming one brightens, so
                // the old one is gone within about a quarter second.
                _ScoreElement.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 4;
                _HighScoreElement.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 1;
                _showingHighScore = true;
            }
            else if (_scoreTimer < _scoreMaxTime * 3)
            {
                if (!_isHsOrScore)
                {
                    _ScoreElement.GetComponent<RectTransform>().anchoredPosition = _rightPos;
                    _HighScoreElement.GetComponent<CanvasGroup>().alpha = 1;
                    _ScoreElement.GetComponent<CanvasGroup>().alpha = .01f;
                    _showingHighScore = true;
                    _isHsOrScore = true;
                }
            }
            else if (_scoreTimer < _scoreMaxTime * 4)
            {
                SwitchSmoothlyPosition(_ScoreElement, _centerPos);
                SwitchSmoothlyPosition(_HighScoreElement, _leftPos);
                _ScoreElement.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 1;
                _HighScoreElement.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 4;
                _showingHighScore = false;
            }
            else
            {
                _scoreTimer = 0;
            }
        }
    }
    private void ShowEndPanel(bool _isBackorDeadInvoke)
    {
        _isHsOrScore = true;
        // 100 is past the 8 s cycle, so the next Update resets the timer to 0. With _isHsOrScore
        // just set true, that restarts the swap at phase 1 with its snap.
        _scoreTimer = 100;
        highScoreElementTexts[0].text = "HIGH SCORE";

        // Three layouts: the first show (no score yet) shows only the record; a back or death
        // invoke restores a static layout without stamping; any other show plays the stamp
        // animation plus either the new-record animation or the score drop-in.
        if (_isFirstShow)
        {
            // show highest score
            ShowHighScore();
        }
        else if (_isBackorDeadInvoke)
        {
            // Stamping may not have finished, for example when the panel is reopened
            // mid-animation. The logo and buttons are then forced visible at full scale.
            if (!_endPanelHasShownSuccessful)
            {
                _HighScoreAnimator.enabled = true;
                _HighScoreAnimator.Play("Idle");
                _MuerteLogo.SetActive(true);
                _PlayButton.SetActive(true);
                _GameModesButton.SetActive(true);

                _MuerteLogo.transform.localScale = Vector3.one;
                _PlayButton.transform.localScale = Vector3.one;
                _GameModesButton.transform.localScale = Vector3.one;
            }

            if (_isNewHighScore)
            {
                ShowHighScore();

                _ScoreElement.SetActive(false);
            }
            else
            {
                _ScoreElement.SetActive(true);
                _ScoreElement.GetComponent<RectTransform>().anchoredPosition = _centerPos;
            }
        }
        else
        {
            StartCoroutine(AnimateStampingObjects());

            if (_isNewHighScore)
            {
                _HighScoreAnimator.enabled = true;
                highScoreElementTexts[0].text = "NEW HIGH SCORE!";
                _HighScoreAnimator.Play("NewHighScoreAnim");
                // Sets localPosition rather than anchoredPosition; the next ShowHighScore puts it
                // back at the anchored center.
                _HighScoreElement.transform.localPosition = new Vector3(0, 80, 0);
                _ScoreElement.SetActive(false);
            }
            else
            {
                _ScoreElement.SetActive(true);
                StartCoroutine(AnimateScoreAtStart());
            }
        }
    }
    // this function switch smoothly from a position to a target position 
    private void SwitchSmoothlyPosition(GameObject what, Vector2 targetPos, int speed = 1000)
    {
        what.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(what.GetComponent<RectTransform>().anchoredPosition, targetPos, speed * Time.deltaTime);
    }

    #region Animations
    /// <summary>
    /// Hides the three objects, waits 0.4 s, then starts their stamps 0.2 s apart, so the last
    /// begins 0.8 s after the call.
    /// </summary>
    private IEnumerator AnimateStampingObjects()
    {
        _endPanelHasShownSuccessful = false;

        _MuerteLogo.SetActive(false);
        _PlayButton.SetActive(false);
        _GameModesButton.SetActive(false);

        yield return new WaitForSeconds(.4f);

        StartCoroutine(TargetStampAnimation(_MuerteLogo));
        yield return new WaitForSeconds(.2f);
        StartCoroutine(TargetStampAnimation(_PlayButton));
        yield return new WaitForSeconds(.2f);
        StartCoroutine(TargetStampAnimation(_GameModesButton));
    }

    /// <summary>
    /// Worked trace: from 2.5, dividing by 1.05 per frame takes 21 frames to reach about 0.897.
    /// Growing by 1.03 per frame then takes 4 frames to about 1.010, and the scale is snapped to
    /// exactly 1.
    /// </summary>
    private IEnumerator TargetStampAnimation(GameObject target)
    {
        target.transform.localScale = Vector3.one * 2.5f;
        target.SetActive(true);

        while (target.transform.localScale.x > .9f)
        {
            target.transform.localScale /= 1.05f;

            yield return new WaitForEndOfFrame();
        }
        while (target.transform.localScale.x < 1)
        {
            yield return new WaitForEndOfFrame();

            target.transform.localScale *= 1.03f;
        }
        target.transform.localScale = Vector3.one;

        // Only the last object to stamp marks the sequence complete.
        if (_GameModesButton == target)
        {
            _endPanelHasShownSuccessful = true;
        }
    }
    #endregion

    #region Score
    private void ShowHighScore()
    {
        highScoreElementTexts[0].text = "HIGH SCORE";
        _HighScoreElement.GetComponent<RectTransform>().anchoredPosition = _centerPos;

        int highScore = DataController.Instance.GetHighScore();
        // Integer division, shown plus one: a high score of 250 gives level 2 and the text "LEVEL
        // 3".
        int lvl = DataController.Instance.GetHighScore() / 100;

        highScoreElementTexts[2].text = highScore.ToString();
        highScoreElementTexts[1].text = "LEVEL " + (lvl + 1).ToString();
    }
    private void ReadScoreFromPlayer(int score, int lvl)
    {
        _isFirstShow = false;
        scoreElementTexts[2].text = score.ToString();
        scoreElementTexts[1].text = "LEVEL " + (lvl + 1).ToString();
        scoreElementTexts[0].text = "YOUR SCORE";

        // A tie counts as no new record, so the stored high score is updated and posted only when
        // strictly beaten.
        if (DataController.Instance.GetHighScore() >= score)
        {
            _isNewHighScore = false;
        }
        else
        {
            _isNewHighScore = true;

            DataController.Instance.SetHighScore(score);
            SocialManager.instance.PostScoreToLeaderBoard();
            // A record's texts are written here right away; otherwise the high-score texts keep
            // what ShowHighScore or an earlier record set.
            highScoreElementTexts[2].text = score.ToString();
            highScoreElementTexts[1].text = "LEVEL " + (lvl + 1).ToString();
        }
    }
    private IEnumerator AnimateScoreAtStart()
    {
        _ScoreElement.GetComponent<RectTransform>().anchoredPosition = _upPos;

        // Twenty physics steps, each moving at most 1000 × deltaTime toward center, bring the
        // score down from 300 units above.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForFixedUpdate();
            SwitchSmoothlyPosition(_ScoreElement, _centerPos);
        }
    }
    private IEnumerator AnimateNewHighscore()
    {
        highScoreElementTexts[0].text = string.Empty;
        _HighScoreElement.GetComponent<CanvasGroup>().alpha = 1f;
        _HighScoreElement.GetComponent<RectTransform>().anchoredPosition = _centerPos;

        yield return new WaitForSeconds(.2f);

        highScoreElementTexts[0].text = "NEW HIGH SCORE!";
        Vector3 originalScale = highScoreElementTexts[0].transform.localScale;
        // Fifteen steps of 1.03 enlarge the heading about 1.56 times, and fifteen divisions shrink
        // it back. The saved scale is then restored so rounding leaves no drift.
        for (int i = 0; i < 15; i++)
        {
            highScoreElementTexts[0].transform.localScale *= 1.03f;
            yield return new WaitForFixedUpdate();
        }
        for (int i = 0; i < 15; i++)
        {
            yield return new WaitForFixedUpdate();
            highScoreElementTexts[0].transform.localScale /= 1.03f;
        }
        highScoreElementTexts[0].transform.localScale = originalScale;

        yield return new WaitForSeconds(1f);
    }
    #endregion

    public void QuickChangeScore()
    {
        // Between 2 and 6 s the high score is coming or in front, so the timer jumps to just
        // before phase 4, which slides the score back. Otherwise it jumps to just before phase 2,
        // which slides the high score in.
        if (_scoreTimer > _scoreMaxTime && _scoreTimer < _scoreMaxTime * 3)
        {
            _scoreTimer = _scoreMaxTime * 3 - 0.05f;
            _HighScoreElement.GetComponent<CanvasGroup>().alpha = 0.01f;
            _ScoreElement.GetComponent<CanvasGroup>().alpha = 1f;
        }
        else
        {
            _scoreTimer = _scoreMaxTime - 0.05f;
            _HighScoreElement.GetComponent<CanvasGroup>().alpha = 1f;
            _ScoreElement.GetComponent<CanvasGroup>().alpha = 0.01f;
        }
    }

    /// <summary>
    /// A coroutine form of the same swap that loops while the record is not beaten: wait 2 s, slide
    /// for 200 frames, snap, then repeat the other way.
    /// </summary>
    private IEnumerator AnimateShowingScoreAndHighscore()
    {
        _HighScoreElement.GetComponent<RectTransform>().anchoredPosition = _rightPos;
        _HighScoreElement.GetComponent<CanvasGroup>().alpha = .01f;

        _ScoreElement.GetComponent<CanvasGroup>().alpha = 1f;

        highScoreElementTexts[0].transform.localScale = Vector3.one;

        while (!_isNewHighScore)
        {
            yield return new WaitForSeconds(2);
            for (int i = 0; i < 200; i++)
            {
                yield return new WaitForEndOfFrame();
                SwitchSmoothlyPosition(_ScoreElement, _leftPos);
                SwitchSmoothlyPosition(_HighScoreElement, _centerPos);

                _ScoreElement.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 4f;
                // The incoming alpha grows in proportion to itself. At 60 fps each frame
                // multiplies it by about 1.067, so from 0.01 it reaches 1 after roughly 71 frames.
                _HighScoreElement.GetComponent<CanvasGroup>().alpha += _HighScoreElement.GetComponent<CanvasGroup>().alpha * Time.deltaTime * 4f;

            }
            _ScoreElement.GetComponent<RectTransform>().anchoredPosition = _rightPos;
            _HighScoreElement.GetComponent<CanvasGroup>().alpha = 1;
            _ScoreElement.GetComponent<CanvasGroup>().alpha = .01f;
            yield return new WaitForSeconds(2);
            for (int i = 0; i < 200; i++)
            {
                yield return new WaitForEndOfFrame();
                SwitchSmoothlyPosition(_ScoreElement, _centerPos);
                SwitchSmoothlyPosition(_HighScoreElement, _leftPos);

                _ScoreElement.GetComponent<CanvasGroup>().alpha += _ScoreElement.GetComponent<CanvasGroup>().alpha * Time.deltaTime * 4f;
                _HighScoreElement.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 4f;
            }
            _HighScoreElement.GetComponent<RectTransform>().anchoredPosition = _rightPos;
            _HighScoreElement.GetComponent<CanvasGroup>().alpha = .01f;
            _ScoreElement.GetComponent<CanvasGroup>().alpha = 1;
        }
    }
}
