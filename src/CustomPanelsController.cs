/*
 * Drives three modal panels on CanvasGroups: a plain message, a yes/no confirmation and a "rate
 * us" confirmation. Start subscribes the message and confirmation show methods to EventManager
 * events, so other code can open them by raising those events; the rate-us panel is opened by
 * calling its method directly. Each show method sets the text, clears the runtime onClick
 * listeners of its buttons, adds the caller's callbacks and a hide listener, then shows the panel
 * through FunctionsExtension. Clearing first means callbacks from an earlier show never fire
 * alongside the current ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomPanelsController : MonoBehaviourSingleton<CustomPanelsController>
{
    private const int TIME_S_AMOUNT_TO_DISABLE_LOADING = 3;
    [SerializeField] private CanvasGroup _LoadingPanel;
    private string _loadingThresholdMessage;
    private IEnumerator _LoadingCoroutine;

    [SerializeField] private CanvasGroup _CustomMessagePanel;
    [SerializeField] private Text _CustomMessagePanelText;
    [SerializeField] private Button _CustomMessageButton;

    [SerializeField] private CanvasGroup _CustomConfirmationPanel;
    [SerializeField] private Text _CustomConfirmationPanelText;
    [SerializeField] private Button _CustomConfirmationYesButton;
    [SerializeField] private Button _CustomConfirmationNoButton;

    [SerializeField] private CanvasGroup _CustomRateUsConfirmationPanel;
    [SerializeField] private Text _CustomRateUsConfirmationPanelText;
    [SerializeField] private Button _CustomRateUsConfirmationYesButton;
    [SerializeField] private Button _CustomRateUsConfirmationNoButton;

    public CanvasGroup LoadingPanel => _LoadingPanel;

    private void Start()
    {
        EventManager.CustomMessageEvent += Evt_ShowCustomMessagePanel;
        EventManager.CustomConfirmationEvent += Evt_ShowCustomConfirmationPanel;
    }

    /// <summary>
    /// The caller's action is registered before the hide listener, so it runs while the panel is
    /// still shown. With no action, the button only closes the panel.
    /// </summary>
    public void Evt_ShowCustomMessagePanel(string info, Action ConfirmAction = null)
    {
        _CustomMessagePanelText.text = info;

        // Without this, each show would stack another set of listeners and one click would replay
        // every earlier caller's action.
        _CustomMessageButton.onClick.RemoveAllListeners();
        if (ConfirmAction != null)
        {
            _CustomMessageButton.onClick.AddListener(() =>
            {
                ConfirmAction();
            });
        }
        _CustomMessageButton.onClick.AddListener(() =>
        {
            HideCustomMessage();
        });

        FunctionsExtension.ShowPanel(_CustomMessagePanel);
    }

    /// <summary>
    /// ConfirmAction has no default but may still be null; then Yes only closes the panel. A null
    /// info clears the text rather than leaving the previous message.
    /// </summary>
    public void Evt_ShowCustomConfirmationPanel(string info, Action ConfirmAction, Action DenyAction = null)
    {
        if (info != null)
        {
            _CustomConfirmationPanelText.text = info;
        }
        else
        {
            _CustomConfirmationPanelText.text = string.Empty;
        }

        _CustomConfirmationYesButton.onClick.RemoveAllListeners();
        if (ConfirmAction != null)
        {
            _CustomConfirmationYesButton.onClick.AddListener(() =>
            {
                ConfirmAction();
            });
        }

        _CustomConfirmationNoButton.onClick.RemoveAllListeners();
        if (DenyAction != null)
        {
            _CustomConfirmationNoButton.onClick.AddListener(() =>
            {
                DenyAction();
            });
        }

        // The hide listeners are added after the caller's actions, so on either button the
        // callback runs first and the panel hides afterwards.
        _CustomConfirmationYesButton.onClick.AddListener(() =>
        {
            HideCustomConfirmation();
        });
        _CustomConfirmationNoButton.onClick.AddListener(() =>
        {
            HideCustomConfirmation();
        });

        FunctionsExtension.ShowPanel(_CustomConfirmationPanel);
    }

    /// <summary>
    /// Shows the "rate us" confirmation pop up.
    /// </summary>
    /// <param name="info">Text of custom "pop up"</param>
    /// <param name="ConfirmAction">Function/s to execute if yes</param>
    /// <param name="DenyAction">Function/s to execute if no</param>
    /// <param name="changeIconNormal">Icon for the "no button" normal state</param>
    /// <param name="changeIconPressed">Icon for the "no button" pressed state</param>
    public void Evt_ShowCustomRateUsConfirmationPanel(string info, Action ConfirmAction, Action DenyAction, Sprite changeIconNormal, Sprite changeIconPressed)
    {
        // The No button icons are swapped only when both sprites are given; otherwise it keeps
        // whatever sprites the previous call or the scene left on it.
        if (changeIconNormal != null && changeIconPressed != null)
        {
            _CustomRateUsConfirmationNoButton.GetComponent<Image>().sprite = changeIconNormal;
            // spriteState is a struct, so it is copied, edited and assigned back; editing the
            // property in place would not change the button.
            var spriteState = _CustomRateUsConfirmationNoButton.spriteState;
            spriteState.pressedSprite = changeIconPressed;
            _CustomRateUsConfirmationNoButton.spriteState = spriteState;
        }

        if (info != null)
        {
            _CustomRateUsConfirmationPanelText.text = info;
        }
        else
        {
            _CustomRateUsConfirmationPanelText.text = string.Empty;
        }

        _CustomRateUsConfirmationYesButton.onClick.RemoveAllListeners();
        _CustomRateUsConfirmationNoButton.onClick.RemoveAllListeners();
        // Unlike the other two panels, hiding is registered before the caller's actions here, so
        // the panel closes first and then the callback runs.
        _CustomRateUsConfirmationYesButton.onClick.AddListener(() =>
        {
            HideCustomRateUsConfirmation();
        });
        _CustomRateUsConfirmationNoButton.onClick.AddListener(() =>
        {
            HideCustomRateUsConfirmation();
        });

        if (ConfirmAction != null)
        {
            _CustomRateUsConfirmationYesButton.onClick.AddListener(() =>
            {
                ConfirmAction();
            });
        }
        if (DenyAction != null)
        {
            _CustomRateUsConfirmationNoButton.onClick.AddListener(() =>
            {
                DenyAction();
            });
        }

        FunctionsExtension.ShowPanel(_CustomRateUsConfirmationPanel);
    }

    #region if you have coded a custom message you need a Hide function
    /// <summary>
    /// Each panel's buttons close it through its own hide method, which the show methods wire as
    /// the last or first click listener.
    /// </summary>
    private void HideCustomMessage()
    {
        FunctionsExtension.HidePanel(_CustomMessagePanel);
    }
    private void HideCustomConfirmation()
    {
        FunctionsExtension.HidePanel(_CustomConfirmationPanel);
    }
    private void HideCustomRateUsConfirmation()
    {
        FunctionsExtension.HidePanel(_CustomRateUsConfirmationPanel);
    }

    /// <summary>
    /// Public way for outside code to close the rate-us panel; it does the same as the private hide
    /// used by its buttons.
    /// </summary>
    public void HideRateUs()
    {
        FunctionsExtension.HidePanel(_CustomRateUsConfirmationPanel);
    }
    #endregion
}
