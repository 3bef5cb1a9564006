// Plain stand-in for the Google Play Games plugin, not the real library.
namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Carries nothing; the stand-in only needs a configuration to exist.
	/// </summary>
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
