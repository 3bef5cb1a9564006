using System.Text.RegularExpressions;
using Xunit;

/// <summary>Job 3: death, the save-me offer, and the end panel with the score; a new best is saved, posted and kept.</summary>
public class EndOfRunTests
{
	[Fact]
	public void ANewBestIsPostedAndKeptAndASavedRunEndsWithTheSkullsGrowth()
	{
		string folder = Host.NewDataFolder();
		string run = Host.Run(folder, "press ok", "wait 1", "press play", "wait 0.5", "press start",
			"hold right", "wait 7", "release", "wait 4", "show", "press no thanks", "wait 2", "show");
		Assert.Contains("panel: GamePanel (also shown: SaveMePanel)\ntexts: \nbuttons: save me, no thanks", run);
		Match best = Regex.Match(run, @"panel: EndPanel\ntexts: NEW HIGH SCORE! \| (LEVEL \d+ \| (\d+))");
		Assert.True(best.Success, run);
		Assert.True(int.Parse(best.Groups[2].Value) >= 100);
		Assert.Contains("[games] score " + best.Groups[2].Value + " posted", run);

		// After a restart the best is still there; a saved hero that dies again gets no second
		// offer: the skull grows and the lower score shows as YOUR SCORE, not posted.
		string again = Host.Run(folder, "show", "press play", "wait 0.5", "press start", "wait 5",
			"press save me", "wait 2", "press resume", "wait 9", "show");
		Assert.Contains("texts: HIGH SCORE | " + best.Groups[1].Value, again);
		Assert.Contains("panel: EndPanel\ntexts: YOUR SCORE | LEVEL 1 |", again);
		Assert.DoesNotContain("posted", again);
		Assert.DoesNotContain("error", again);
	}
}
