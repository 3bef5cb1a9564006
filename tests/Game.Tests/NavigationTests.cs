using Xunit;

/// <summary>Job 15: panels open and close, back and Escape return, Escape on the main menu asks to quit.</summary>
public class NavigationTests
{
	[Fact]
	public void BackAndEscapeReturnThenEscapeOnTheMenuQuits()
	{
		string output = Host.Play("press ok", "wait 1", "press hats", "wait 0.5", "press new hat", "wait 0.5", "show",
			"key Escape", "wait 0.5", "show", "press back", "wait 0.5", "show", "key Escape", "wait 0.5", "show",
			"press yes", "wait 1", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("panel: NEW HAT (also shown: DiamondPanel, BackPanel)", shows[1]);
		Assert.Contains("panel: HATS (also shown: BackPanel)", shows[2]);
		Assert.Contains("panel: EndPanel\n", shows[3]);
		Assert.Contains("panel: EndPanel (also shown: CustomConfirmationPanel)", shows[4]);
		Assert.Contains("Do you want to quit?", shows[4]);
		Assert.Equal(5, shows.Length);
	}

	[Fact]
	public void TheBackStackHoldsThreePanelsAndAFinishedLevelDropsTheNewest()
	{
		// End, game modes and practice fill the three places; the start and game panels are not
		// kept, and the level's end drops practice, so back goes to game modes, then the menu.
		string output = Host.Play("press ok", "wait 1", "press game modes", "wait 0.5", "press practice", "wait 0.5",
			"press LEVEL 1", "wait 0.5", "press start", "wait 8", "show", "key Escape", "wait 0.5", "show",
			"press back", "wait 0.5", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("panel: PRACTICE (also shown: BackPanel)", shows[1]);
		Assert.Contains("panel: GAME MODES (also shown: BackPanel)", shows[2]);
		Assert.Contains("panel: EndPanel\n", shows[3]);
		Assert.DoesNotContain("back", shows[3]);
	}
}
