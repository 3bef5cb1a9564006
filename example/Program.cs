using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: builds the scene, runs the splash, then turns each line of standard input into what
/// a player's finger or the device does, one frame of 1/60 s at a time, and prints what it brings.
/// Each command is echoed with "> " first, so a transcript reads as a session.
/// </summary>
static class Program
{
    const int FRAMES_PER_SECOND = 60;

    static int Main(string[] args)
    {
        string data = "./save";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);

        Scene.Build();

        // The splash: the scene starts, the data loads, and the main menu fades in.
        for (int i = 0; i < 10 * FRAMES_PER_SECOND && !GameStateManager.Instance.DataWasInitialized; i++)
        {
            Frame();
        }
        Wait(1.5f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                Console.WriteLine("> " + line);
                Run(line);
            }
        }
        Quit();
        return 0;
    }

    static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0].ToLowerInvariant())
        {
            case "wait":
                float seconds;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
                {
                    Wait(seconds);
                }
                else
                {
                    Error("wait SECONDS");
                }
                break;
            case "hold":
                if (rest == "left" || rest == "right")
                {
                    // A finger on the middle of that half of the screen, kept until released.
                    Input.SetTouch(new Vector2(Screen.width * (rest == "left" ? 0.25f : 0.75f), Screen.height * 0.5f));
                }
                else
                {
                    Error("hold left|right");
                }
                break;
            case "release":
                Input.ClearTouches();
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(rest, true, out key))
                {
                    Input.PressKey(key);
                    Frame();
                }
                else
                {
                    Error("no key " + rest);
                }
                break;
            case "press":
                Press(rest);
                break;
            case "toggle":
                SetToggle(rest);
                break;
            case "network":
                if (rest == "on" || rest == "off")
                {
                    Application.internetReachability = rest == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                }
                else
                {
                    Error("network on|off");
                }
                break;
            case "background":
                EngineLoop.SendMessageToAll("OnApplicationPause", true);
                EngineLoop.SendMessageToAll("OnApplicationFocus", false);
                break;
            case "foreground":
                EngineLoop.SendMessageToAll("OnApplicationPause", false);
                EngineLoop.SendMessageToAll("OnApplicationFocus", true);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Quit();
                break;
            default:
                Error("unknown command " + words[0] + " (wait, hold, release, key, press, toggle, network, background, foreground, show, quit)");
                break;
        }
    }

    /// <summary>
    /// One frame; a game that asked to quit ends the program.
    /// </summary>
    static void Frame()
    {
        EngineLoop.Frame();
        if (Application.quitRequested)
        {
            Console.WriteLine("(the game quit)");
            Environment.Exit(0);
        }
    }

    static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds * FRAMES_PER_SECOND);
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
    }

    static void Quit()
    {
        EngineLoop.SendMessageToAll("OnApplicationQuit");
        Environment.Exit(0);
    }

    static void Error(string message)
    {
        Console.WriteLine("error: " + message);
    }

    /// <summary>
    /// Taps the visible button with that label (the topmost, if several) and runs a frame.
    /// </summary>
    static void Press(string label)
    {
        Button button = Find<Button>(label, b => b.interactable);
        if (button != null)
        {
            button.onClick.Invoke();
            Frame();
        }
    }

    static void SetToggle(string rest)
    {
        int space = rest.LastIndexOf(' ');
        string state = space < 0 ? string.Empty : rest.Substring(space + 1).ToLowerInvariant();
        if (state != "on" && state != "off")
        {
            Error("toggle LABEL on|off");
            return;
        }
        Toggle toggle = Find<Toggle>(rest.Substring(0, space).Trim(), t => t.interactable);
        if (toggle != null)
        {
            toggle.isOn = state == "on";
            Frame();
        }
    }

    /// <summary>
    /// The topmost visible control with that label that a tap can reach, or null after printing
    /// why there is none.
    /// </summary>
    static T Find<T>(string label, Func<T, bool> interactable) where T : Component
    {
        T found = null;
        bool seen = false;
        foreach (GameObject go in VisibleObjects())
        {
            T control = go.GetComponent<T>();
            if (control != null && string.Equals(LabelOf(go), label, StringComparison.OrdinalIgnoreCase))
            {
                seen = true;
                if (CanTap(go.transform, interactable(control)))
                {
                    found = control;
                }
            }
        }
        if (found == null)
        {
            Error(seen ? "'" + label + "' cannot be tapped now" : "no '" + label + "' on the screen");
        }
        return found;
    }

    /// <summary>
    /// Prints the current panel, the other panels shown over or beside it, every visible text
    /// (faded-out ones left out), then every visible button (marked when it cannot be tapped) and
    /// toggle.
    /// </summary>
    static void Show()
    {
        CanvasGroup current = UI.Instance._currentPanel;
        List<string> shown = new List<string>();
        foreach (CanvasGroup panel in Scene.Panels)
        {
            if (panel != current && IsVisible(panel.transform))
            {
                shown.Add(panel.name);
            }
        }
        Console.WriteLine("panel: " + (current == null ? "(none)" : current.name) + (shown.Count > 0 ? " (also shown: " + string.Join(", ", shown) + ")" : string.Empty));

        List<string> texts = new List<string>();
        List<string> buttons = new List<string>();
        List<string> toggles = new List<string>();
        HashSet<Text> labels = new HashSet<Text>();
        List<GameObject> visible = VisibleObjects();
        foreach (GameObject go in visible)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null)
            {
                labels.Add(go.GetComponentInChildren<Text>());
                buttons.Add(LabelOf(go) + (CanTap(go.transform, button.interactable) ? string.Empty : " (locked)"));
            }
            if (toggle != null)
            {
                labels.Add(go.GetComponentInChildren<Text>());
                toggles.Add(LabelOf(go) + ": " + (toggle.isOn ? "on" : "off"));
            }
        }
        foreach (GameObject go in visible)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && !labels.Contains(text) && text.color.a > 0f && Clean(text.text).Length > 0)
            {
                texts.Add(Clean(text.text));
            }
        }
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        Console.WriteLine("buttons: " + string.Join(", ", buttons));
        if (toggles.Count > 0)
        {
            Console.WriteLine("toggles: " + string.Join(", ", toggles));
        }
    }

    /// <summary>
    /// The visible objects of the canvas in drawing order, the topmost last. An object is visible
    /// when it is active in the hierarchy and no CanvasGroup on it or above it is transparent.
    /// </summary>
    static List<GameObject> VisibleObjects()
    {
        List<GameObject> visible = new List<GameObject>();
        Collect(Scene.Canvas, visible);
        return visible;
    }

    static void Collect(Transform t, List<GameObject> visible)
    {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        if (t.gameObject.activeInHierarchy && (group == null || group.alpha > 0f))
        {
            visible.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), visible);
            }
        }
    }

    static bool IsVisible(Transform t)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return false;
        }
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A tap reaches a control that is interactable, under no CanvasGroup closed to input, and
    /// inside the topmost modal pop-up when one is shown.
    /// </summary>
    static bool CanTap(Transform t, bool interactable)
    {
        if (!interactable)
        {
            return false;
        }
        CanvasGroup modal = null;
        foreach (CanvasGroup popup in Scene.Modals)
        {
            if (IsVisible(popup.transform) && popup.blocksRaycasts)
            {
                modal = popup;
            }
        }
        bool insideModal = modal == null;
        for (Transform up = t; up != null; up = up.parent)
        {
            CanvasGroup group = up.GetComponent<CanvasGroup>();
            if (group != null && (!group.interactable || !group.blocksRaycasts))
            {
                return false;
            }
            insideModal |= modal != null && up == modal.transform;
        }
        return insideModal;
    }

    static string LabelOf(GameObject control)
    {
        Text label = control.GetComponentInChildren<Text>();
        return label == null ? string.Empty : Clean(label.text);
    }

    /// <summary>
    /// Text as a player reads it: rich-text tags dropped, lines joined.
    /// </summary>
    static string Clean(string text)
    {
        return Regex.Replace(Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty), @"\s+", " ").Trim();
    }
}
