// Plain stand-in for the Google Play Games plugin, not the real library.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// Signed out until PlayGamesPlatform.Authenticate.
	/// </summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
	}
}
