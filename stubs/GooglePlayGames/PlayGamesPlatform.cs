// Plain stand-in for the Google Play Games plugin, not the real library.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// Sign-in always succeeds and answers at once; scores, achievements and the leaderboard only
	/// print a line and report success. Activate makes it UnityEngine.Social's platform.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform _instance;

		private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new PlayGamesPlatform();
				}
				return _instance;
			}
		}

		public ILocalUser localUser
		{
			get { return _localUser; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			Debug.Log("[games] signed in");
			_localUser.authenticated = true;
			if (callback != null) callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[games] score " + score + " posted to " + board);
			if (callback != null) callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[games] achievement " + achievementID + " progress " + progress);
			if (callback != null) callback(true);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("[games] leaderboard " + leaderboardId + " shown");
		}
	}
}
