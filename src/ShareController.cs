using UnityEngine;

using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Common;
using VoxelBusters.NativePlugins.Utility;
using VoxelBusters.NativePlugins.Demo;
using VoxelBusters.Utility;


/// <summary>
/// Builds the share text from the last score received through EventManager.SetScoreEvent.
/// </summary>
public class ShareController : MonoBehaviourSingleton<ShareController> 
{

    private const string ZOMBIE_DASH_LINK = "https://play.google.com/store/apps/details?id=com.example.game";

    private int _currentScore;


    void Start()
    {
        EventManager.SetScoreEvent += EventManager_SetScoreEvent;
    }

    /// <summary>
    /// Only the score is kept; the level argument is ignored.
    /// </summary>
    void EventManager_SetScoreEvent(int score, int lvl)
    {
        _currentScore = score;
    }


    public void SendTextInSocialMedia()
    {

        // Create text to send
        ShareSheet _shareSheet = new ShareSheet();

        // check if it's new high score
        if (_currentScore == MonoBehaviourSingleton<DataController>.Instance.GetHighScore() 
            && MonoBehaviourSingleton<DataController>.Instance.GetHighScore() > 0)
        {
            // The check above also needs the best score to be above zero, so a run scoring 0 with
            // a stored best of 0 falls through to the branches below.
            _shareSheet.Text = "I just made my new best score - " + _currentScore +
            " Think you can do better? #ZOMBIEDASH " + ZOMBIE_DASH_LINK;
        }
        // if it's not new highscore - check it we are showing highscore on the end screen
        // if yes - cou can invite friends to try and beat this score
        else if (MonoBehaviourSingleton<EndPanelController>.Instance.ShowingHighScore)
        {
            _shareSheet.Text = "My best score is " + MonoBehaviourSingleton<DataController>.Instance.GetHighScore() 
            + "! Try to beat me! #ZOMBIEDASH " + ZOMBIE_DASH_LINK;
        }
        // if we are not showing highscore - just share current score
        else
        {
            _shareSheet.Text = "I just scored " + _currentScore + " points - beat this! #ZOMBIEDASH " + ZOMBIE_DASH_LINK;
        }

        // The null callback means the share result is not handled.
        NPBinding.Sharing.ShowView(_shareSheet, null);
    }
}
