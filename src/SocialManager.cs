/*
 * Wraps Google Play Games sign-in, leaderboards and achievements for the game. The first instance
 * registers itself in Awake, and Start activates Play Games and attempts a silent sign-in.
 * Evt_SocialPlatformAction refreshes the login flag from Social.localUser. Online, it then either
 * starts an interactive sign-in or reports the saved high score and opens the leaderboard.
 * Offline, it shows a message panel instead. EnableSocialPlatform gates score reporting only.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Common;
using VoxelBusters.NativePlugins.Utility;
using VoxelBusters.NativePlugins.Demo;

public class SocialManager : MonoBehaviour 
{

    /// <summary>
    /// Set by the first instance to wake; any later copy removes its own component.
    /// </summary>
    public static SocialManager instance;

    private bool _loggedIn;
    public bool IsLoggedIn {get {return _loggedIn;}}

    // by default we authenticate user on start
    private bool mAuthOnStart = true;
    private bool _isSocialPlatformEnabled = true;





    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Only this component is destroyed; its GameObject stays.
            Destroy(this);
        }
    }

    void Start() 
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()           
            .Build();
           
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        if (mAuthOnStart)
        {
            PlayGamesPlatform.Instance.Authenticate(ProcessAuthorization, true);
        }
    }


    /// <summary>
    /// Only raises the flag; a failed attempt leaves the previous value untouched.
    /// </summary>
    void ProcessAuthorization(bool success)
    {
        if (success)
        {
            _loggedIn = true;
        }
    }



    #region PUBLIC_METHODS

    public void Evt_SocialPlatformAction()
    {
        if (Social.localUser.authenticated)
        {
            _loggedIn = true;
        }
        else
        {
            _loggedIn = false;
        }

        if (CheckNetworkConnection())
        {
            // When signed out, a tap only starts an interactive sign-in; the leaderboard opens on
            // a later tap after sign-in succeeds.
            if (!_loggedIn)
            {
                if (!Social.localUser.authenticated)
                {
                    PlayGamesPlatform.Instance.Authenticate(ProcessAuthorization, false);
                }
            }
            else
            {
                // The saved high score is reported before the board opens, unless
                // EnableSocialPlatform(false) turned reporting off.
                PostScoreToLeaderBoard();
                OpenLeaderBoard();
            }
        }
        else
        {
            MonoBehaviourSingleton<CustomPanelsController>.Instance.Evt_ShowCustomMessagePanel(
                    "Connect to Internet to check Leaderboards.", null);
        }
    }

    public void PostScoreToLeaderBoard()
    {
        if (_isSocialPlatformEnabled)
        {
            Social.ReportScore(
                MonoBehaviourSingleton<DataController>.Instance.GetHighScore(), 
                "LEADERBOARD_ID_PLACEHOLDER",
                    success => { });
        }
    }

    private void OpenLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
    }

    #endregion PUBLIC_METHODS


    

    #region ACHIEVEMENTS

    public void UnlockAchievement(string id)
    {
        // Progress of 100 marks the achievement fully unlocked; the result is ignored.
        Social.ReportProgress(id, 100.0, (bool success) => { });
    }
    #endregion ACHIEVEMENTS







    public void EnableSocialPlatform(bool bValue)
    {
        if (bValue)
        {
            _isSocialPlatformEnabled = true;
        }
        else
        {
            _isSocialPlatformEnabled = false;
        }
    }
    private bool CheckNetworkConnection()
    {
        // Every other reachability value, such as NotReachable, counts as offline.
        if ((Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) 
            || (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
