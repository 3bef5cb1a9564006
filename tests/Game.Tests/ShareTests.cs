using Xunit;

/// <summary>Job 16: the share button sends the new-best, the best-score challenge or the plain score text.</summary>
public class ShareTests
{
	[Fact]
	public void ShareSendsTheTextForWhatTheEndPanelShows()
	{
		string output = Host.Play("press ok", "wait 1",
			// A run that ends in a new best of 76: the hero runs 5 s, stops and is hit.
			"press play", "wait 1", "press start", "hold right", "wait 5", "release", "wait 5", "press no thanks", "wait 2",
			"press share", "wait 0.5", "press share", "press back", "wait 0.5",
			// A lower score, shared while the end panel shows it, then while it shows the best.
			"press play", "wait 1", "press start", "wait 5", "press no thanks", "wait 1",
			"press share", "wait 0.5", "press share", "press back", "wait 3",
			"press share", "wait 0.5", "press share");
		string[] shares = System.Array.FindAll(output.Replace("\r", "").Split('\n'), l => l.StartsWith("[share]"));
		Assert.Equal(3, shares.Length);
		Assert.StartsWith("[share] I just made my new best score - 76 ", shares[0]);
		Assert.StartsWith("[share] I just scored 0 points - beat this!", shares[1]);
		Assert.StartsWith("[share] My best score is 76! Try to beat me!", shares[2]);
	}
}
