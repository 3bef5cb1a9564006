/*
 * Holds one play mode's level data: per-level status flags, buttons, current level and count.
 */
using UnityEngine;

public class ModesContainer
{
    public PLAY_MODE type;
    public bool[] LvlsStatus;
    public UnityEngine.UI.Button[] LvlsButtons;
    public int _currentLevel;
    public int _lvlsCount;

    /// <summary>
    /// Only the mode is set here; the arrays stay null and the counters stay zero.
    /// </summary>
    public ModesContainer(PLAY_MODE _type)
    {
        type = _type;
    }
}
