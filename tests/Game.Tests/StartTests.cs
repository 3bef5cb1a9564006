using Xunit;

/// <summary>Job 1: start-up writes a new save or loads the stored one; the main menu shows the best and its level; a first run shows the new-update popup.</summary>
public class StartTests
{
	[Fact]
	public void FirstRunShowsTheUpdatePopupThenARestartShowsTheStoredBest()
	{
		string folder = Host.NewDataFolder();
		string first = Host.Run(folder, "show", "press ok", "wait 1", "show");
		int ok = first.IndexOf("> press ok");
		Assert.Contains("panel: EndPanel (also shown: NewUpdatePanelBG, NewUpdatePanel)", first.Substring(0, ok));
		Assert.Contains("play (locked)", first.Substring(0, ok));
		string menu = first.Substring(ok);
		Assert.Contains("panel: EndPanel\n", menu);
		Assert.Contains("texts: HIGH SCORE | LEVEL 1 | 0", menu);
		Assert.Contains("buttons: score, play, game modes", menu);

		PlayerData data = SaveFile.Read(folder);
		data.HighScore = 250;
		SaveFile.Write(data, folder);
		string restart = Host.Run(folder, "show");
		Assert.Contains("panel: EndPanel\ntexts: HIGH SCORE | LEVEL 3 | 250", restart);
	}
}
