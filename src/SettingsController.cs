/*
 * Applies and stores four player settings (sounds, music, alternative controls and on-screen
 * arrows) as 1 or 0 in PlayerPrefs. On Start, CheckPlayerPrefs replays the stored values into
 * AudioManager, Player and UI. Missing keys are written with defaults: sounds, music and arrows
 * on, alternative controls off. The public handlers apply a new value at once and save it, and a
 * completed purchase hides the restore-purchase object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {
    [SerializeField] private Toggle SoundsToggle;
    [SerializeField] private Toggle MusicToggle;
    [SerializeField] private Toggle ControlsToggle;
    [SerializeField] private Toggle ArrowsToggle;
    [SerializeField] private GameObject RestorePurchaseGO;

    // Use this for initialization
    void Start () {
        CheckPlayerPrefs();
        EventManager.PurchaseWasCompletedEvent += EventManager_PurchaseWasCompletedEvent;
    }


    private void EventManager_PurchaseWasCompletedEvent()
    {
        RestorePurchaseGO.SetActive(false);
    }

    public void SoundsToggleMute(bool val) {
        // Writes 1 for on and 0 for off, the same encoding CheckPlayerPrefs compares against 1.
        int i = 0;
        if (val == true) {
            i = 1;
        }

        PlayerPrefs.SetInt("setsounds", i);

        if (val == true) {
            AudioManager.Instance.ResumeSounds();
        } else {
            AudioManager.Instance.StopSounds();
        }
    }

    public void MusicToggleMute(bool val) {

        if (val == true) {
            // Music is silenced by setting the first music source's volume to 0 rather than
            // stopping it. On means a volume of 0.6.
            AudioManager.Instance.MusicSource[0].volume = 0.6f;
        } else {
            AudioManager.Instance.MusicSource[0].volume = 0.0f;
        }

        int i = 0;
        if (val == true) {
            i = 1;
        }

        PlayerPrefs.SetInt("setmusic", i);
    }

    // ApplyControls
    public void Evt_ControlsToggle(bool val) {
        int i = 0;
        if (val == true)
        {
            i = 1;
        }
        // The value takes effect on Player immediately, and the saved key restores it on the next
        // Start.
        Player.Instance.IsAlternativeControls = val;
        PlayerPrefs.SetInt("setcontrols", i);
    }

    // Apply Arrows
    public void Evt_ControlsArrows(bool val)
    {
        Debug.Log("Controls Arrows: "+ val);

        int i = 0;
        if (val == true)
        {
            i = 1;
        }

        UI.Instance.SetArrowsActive(val);
        PlayerPrefs.SetInt("setarrows", i);
        // Also sets the toggle to match, so calling this from code keeps the UI in step.
        ArrowsToggle.isOn = val;
    }


    /// <summary>
    /// Each stored value other than 1 counts as off. For music and sounds, the toggle state is set
    /// only when a key already exists.
    /// </summary>
    private void CheckPlayerPrefs() {
        // Toggle Masters

        // set music
        if (PlayerPrefs.HasKey("setmusic")) {
            if (PlayerPrefs.GetInt("setmusic") == 1)
            {
                MusicToggleMute(true);
                MusicToggle.isOn = true;
            }
            else
            {
                MusicToggleMute(false);
                MusicToggle.isOn = false;
            }
        }
        else
        {
            // A missing music key is saved as 1 and music is switched on.
            PlayerPrefs.SetInt("setmusic", 1);
            MusicToggleMute(true);
        }

        // set sounds
        if (PlayerPrefs.HasKey("setsounds")) {
            if (PlayerPrefs.GetInt("setsounds") == 1) {
                SoundsToggleMute(true);
                SoundsToggle.isOn = true;
            } else {
                SoundsToggleMute(false);
                SoundsToggle.isOn = false;
            }
        } else {
            PlayerPrefs.SetInt("setsounds", 1);
            SoundsToggleMute(true);
        }

        // set controls
        if (PlayerPrefs.HasKey("setcontrols")) {
            if (PlayerPrefs.GetInt("setcontrols") == 1) {
                Player.Instance.IsAlternativeControls = true;
                ControlsToggle.isOn = true;
                PlayerPrefs.SetInt("setcontrols", 1);
            } else {
                Player.Instance.IsAlternativeControls = false;
                ControlsToggle.isOn = false;
                PlayerPrefs.SetInt("setcontrols", 0);
            }
        } else {
            // A missing controls key defaults to the standard controls, stored as 0.
            PlayerPrefs.SetInt("setcontrols", 0);
            Player.Instance.IsAlternativeControls = false;
            ControlsToggle.isOn = false;
        }


        // set controls arrows
        if (PlayerPrefs.HasKey("setarrows")) {
            if (PlayerPrefs.GetInt("setarrows") == 1)
            {
                UI.Instance.SetArrowsActive(true);
                PlayerPrefs.SetInt("setarrows", 1);
                ArrowsToggle.isOn = true;
            }
            else
            {
                UI.Instance.SetArrowsActive(false);
                PlayerPrefs.SetInt("setarrows", 0);
                ArrowsToggle.isOn = false;
            }
        } else {
            // A missing arrows key defaults to showing the arrows, stored as 1.
            UI.Instance.SetArrowsActive(true);
            PlayerPrefs.SetInt("setarrows", 1);
            ArrowsToggle.isOn = true;
        }
    }
}
