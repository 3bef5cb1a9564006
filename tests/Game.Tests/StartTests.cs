using Xunit;

/// <summary>Job 1: start-up shows the main menu with the stored best and level; a first run shows the new-update popup.</summary>
public class StartTests
{
	[Fact]
	public void FirstRunShowsTheUpdatePopupThenTheMainMenu()
	{
		string output = Host.Play("show", "press ok", "wait 1", "show");
		int popup = output.IndexOf("> press ok");
		Assert.Contains("ok", output.Substring(0, popup));
		string menu = output.Substring(output.LastIndexOf("> show"));
		Assert.Contains("panel: EndPanel", menu);
		Assert.Contains("LEVEL 1", menu);
		Assert.Contains("play", menu);
	}
}
