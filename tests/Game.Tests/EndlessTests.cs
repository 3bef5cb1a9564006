using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 2, 5 and 6: the endless run, the headstart boost and the tutorial; the lap and tier rules.</summary>
public class EndlessTests
{
	/// <summary>The texts of each `show`, in order.</summary>
	internal static string[][] Texts(string output) =>
		Regex.Matches(output, "^texts: (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Split(" | ")).ToArray();

	static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

	const string Diamond = "_DiamondCollected";

	[Fact]
	public void EndlessRunCountsLapsAndSavesDiamondsDoubledUnderHat1()
	{
		string data = Host.NewDataFolder();
		string first = Host.Run(data, "press ok", "wait 1", "press play", "wait 0.5", "press start", "hold right", "wait 14",
			"press pause", "wait 1", "show", "press resume", "release", "wait 6", "press no thanks", "wait 2", "key K", "wait 1",
			"key Escape", "wait 1");
		string[] run = Texts(first)[0];
		Assert.Equal("LEVEL : 3", run[1]);
		Assert.InRange(int.Parse(run[0]), 200, 299);
		int collected = Count(first.Substring(0, first.IndexOf("texts:")), Diamond);
		Assert.Equal(collected, int.Parse(run[^1]));

		// Restarted with hat 1 worn (from the purchase): the saved count is back, and a diamond adds 2.
		string second = Host.Run(data, "press play", "wait 0.5", "press start", "wait 0.1", "show", "hold right", "wait 14",
			"press pause", "wait 1", "show");
		string[][] shows = Texts(second);
		Assert.Equal(collected + 1000, int.Parse(shows[0][^1]));
		int later = Count(second.Substring(0, second.LastIndexOf("texts:")), Diamond);
		Assert.Equal(collected + 1000 + 2 * later, int.Parse(shows[1][^1]));
	}

	[Fact]
	public void LapsCountForwardOnlyAndAWrongWayCrossingIsNoLap()
	{
		// Alternative controls: right is back (blocked at the start), left is forward.
		string output = Host.Play("press ok", "wait 1", "press settings", "wait 0.6", "toggle alternative controls on", "press back",
			"wait 0.6", "press play", "wait 0.5", "press start", "hold right", "wait 1", "show", "hold left", "wait 7", "show",
			"hold right", "wait 1", "show", "hold left", "wait 3", "show", "wait 5", "show");
		string[][] t = Texts(output);
		Assert.Equal(new[] { "0", "LEVEL : 1" }, t[0].Take(2));
		Assert.Equal(new[] { "106", "LEVEL : 2" }, t[1].Take(2));
		// Back over the start line, then forward over it again: no lap, and no points twice.
		Assert.Equal(new[] { "106", "LEVEL : 2" }, t[2].Take(2));
		Assert.Equal(new[] { "137", "LEVEL : 2" }, t[3].Take(2));
		Assert.Equal("LEVEL : 3", t[4][1]);
	}

	[Fact]
	public void PatternsComeInOrderFromTrivialThenFromEasy()
	{
		// Standing deaths at levels 0 and 1 (aimed patterns); then, restarted, a boost to level 4 or 5
		// and standing spells on four EASY levels (only three EASY patterns can miss a standing hero).
		string data = Host.NewDataFolder();
		string output = Host.Run(data, "press ok", "wait 1", "press play", "wait 0.5", "press start", "wait 6", "press no thanks",
			"wait 2", "press play", "wait 0.5", "press start", "hold right", "wait 7", "release", "wait 6");
		string[] stand = { "wait 7", "hold right", "wait 6.6", "release" };
		string boosted = Host.Run(data, new[] { "press play", "wait 0.6", "press boost", "wait 8", "press start" }
			.Concat(Enumerable.Repeat(stand, 4).SelectMany(s => s)).ToArray());
		var deaths = Regex.Matches(output + boosted, @"Endless_Death_(\d+) .*\n.*Endless_Death_Pattern_(\d+) ")
			.Select(m => (level: int.Parse(m.Groups[1].Value), pattern: int.Parse(m.Groups[2].Value))).ToArray();
		Assert.Equal(3, deaths.Length);
		Assert.Equal((0, 0), deaths[0]);
		Assert.Equal((1, 1), deaths[1]);
		Assert.InRange(deaths[2].level, 4, 12);
		Assert.InRange(deaths[2].pattern, 3, 14);
		Assert.Contains("AD_Boost_Watched", boosted);
	}

	[Fact]
	public void BoostCosts30DiamondsElseAVideoThenTheStartPanelReturns()
	{
		string output = Host.Play("press ok", "wait 1", "press play", "wait 0.5", "press start", "hold right", "wait 7", "release",
			"wait 6", "press no thanks", "wait 2", "press play", "wait 0.6", "network off", "press boost", "wait 0.5", "show",
			"press ok", "network on", "press start", "wait 6", "press no thanks", "wait 2",
			"press ad gift", "wait 3", "press open", "wait 4", "press back", "wait 1", "press play", "wait 0.6", "show",
			"press boost", "wait 7", "show");
		string[][] t = Texts(output);
		Assert.Contains("Connect to Internet to activate headstart!", t[0]);
		Assert.Equal("30 diamonds", t[1][0]);
		string boost = output.Substring(output.LastIndexOf("> press boost"));
		Assert.DoesNotContain("rewarded video shown", boost);
		Assert.Matches("^panel: GamePanel .*StartPanel", boost.Substring(boost.IndexOf("panel:")));
		Assert.Contains(t[2][1], new[] { "LEVEL : 5", "LEVEL : 6" });
		// +30 from the ad gift, -30 for the boost, + the diamonds met on the boosted laps.
		Assert.Equal(Count(output.Substring(0, output.IndexOf("> press ad gift")) + boost.Substring(0, boost.IndexOf("texts:")), Diamond),
			int.Parse(t[2][^1]));
	}

	[Fact]
	public void TutorialHintsShowUntilTheFirstLevelUpWhichIsSaved()
	{
		string data = Host.NewDataFolder();
		string first = Host.Run(data, "press ok", "wait 1", "press play", "wait 0.5", "press start", "wait 1.2", "show", "wait 6",
			"press no thanks", "wait 2", "press play", "wait 0.5", "press start", "wait 1.2", "show", "hold right", "wait 3.5",
			"show", "wait 4", "show");
		string[][] t = Texts(first);
		Assert.Contains("Avoid bullets", t[0]);
		// Again on the run after a death, while the tutorial is not over.
		Assert.Contains("Avoid bullets", t[1]);
		Assert.Contains("Make full circles", t[2]);
		Assert.Equal("LEVEL : 2", t[3][1]);
		Assert.DoesNotContain("Make full circles", t[3]);
		Assert.Contains("Tutorial_Finished", first);
		Assert.DoesNotContain("BoostPanel", first);

		string second = Host.Run(data, "press play", "wait 0.5", "show", "press start", "wait 1.2", "show");
		Assert.Contains("also shown: BoostPanel", second);
		Assert.DoesNotContain("Avoid bullets", second);
	}
}
