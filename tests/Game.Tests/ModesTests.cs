using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Helpers of the mode tests: finished levels, times as the save holds them, moves written short.</summary>
static class ModeRuns
{
	public static void Finish(bool[] levels, int count)
	{
		for (int i = 0; i < count; i++)
			levels[i] = true;
	}

	public static int[] Parts(DateTime t) => new[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };

	/// <summary>"R8 S2 L1": hold right 0.8 s, release 0.2 s, hold left 0.1 s.</summary>
	public static string[] Moves(string moves) => moves.Split(' ').SelectMany(m => new[]
	{
		m[0] == 'R' ? "hold right" : m[0] == 'L' ? "hold left" : "release", "wait " + int.Parse(m.Substring(1)) / 10.0
	}).ToArray();

	public static string[] Play(params object[] parts) =>
		parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();

	public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;
}

/// <summary>Jobs 8, 9 and 10: the level modes and their total.</summary>
public class ModesTests
{
	[Fact]
	public void PracticeWinsUnlockTheNextLevelAndTheLastGrantsHat2()
	{
		string folder = SaveFile.Started(d => ModeRuns.Finish(d.PracticeLevelsFinishedArray, 55));
		// Moves planned to dodge the bullets of the last two levels.
		string output = Host.Run(folder, ModeRuns.Play("wait 0.5", "press game modes", "wait 0.5", "press practice",
			"wait 0.5", "press LEVEL 57", "press LEVEL 56", "wait 0.5", "press start",
			ModeRuns.Moves("R8 L1 R1 L1 S3 L1 S2 L2 S1 R8 S2 R1 S3 R1 S2 R2 L1 R7 S1 L1 S2 L1 S2 L1 S3 L1 S2 R8 L1 R2 L1 R2 S3 R1 S2 R7 L2 S2 L1 S2 L1 S2 L1 S2 R8 S3 R1 S2 R1 S2 R1 S2 R11 L1 S1 R1 L2 R1 L2 S1 R8 S3 R1 S2 R1 S2 R1 S2 R11 S1 L1 R1 L2 S2 L1 S1 R9 L1 S1 R1 S2 R2 L1 R2 S2 R6 S1 L1 S2 L1 S3 L1 S2 L1 S2 R8 L1 R1 S1 R1 L1 R2 S2 R1 S2 R11 L1 S1 R1 L2 R1 L2 S1 R8 S3 R1 S2 R1 S2 R1 S3 R6 S1 L1 S2 L1 S1 R1 L2 S2 L1 S2 R8 S2 R1 S2 R1 S3 R1 S2 R5 S30"),
			"show", "press LEVEL 57", "wait 0.5", "press start",
			ModeRuns.Moves("R6 L1 S3 R5 S1 L1 S3 R5 S1 R9 L1 R3 S1 L2 R2 L1 S1 L1 R8 S2 R5 S1 R2 L1 S1 R2 S2 R6 L1 S3 R6 L2 S2 R4 L1 S2 R7 L1 S2 R5 L1 R2 S1 L1 R9 L1 R10 L1 R22 S1 R5 S2 R4 S1 R2 S1 L1 S1 R2 L1 R5 L1 S1 R9 L1 R7 S30"),
			"show"));
		Assert.Contains("error: 'LEVEL 57' cannot be tapped now", output);
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("56/57", shows[0]);
		Assert.Contains("LEVEL 57, back", shows[0]);
		Assert.Contains("panel: HATS", shows[1]);
		Assert.Contains("achievement ACHIEVEMENT_ID_6", output);
		PlayerData save = SaveFile.Read(folder);
		Assert.All(save.PracticeLevelsFinishedArray, Assert.True);
		Assert.True(save.WonAllPracticeLevels);
		Assert.True(save.Hats[2]);
	}

	[Fact]
	public void ZoneModesAreTwentySecondsInTheZoneAndTheirLastLevelsGrantHats()
	{
		string folder = SaveFile.Started(d =>
		{
			ModeRuns.Finish(d.AvoidRedLevelsFinishedArray, 45);
			ModeRuns.Finish(d.StayInWhiteLevelsFinishedArray, 42);
			ModeRuns.Finish(d.StayInGreenLevelsFinishedArray, 50);
		});
		// Moves planned to dodge the bullets while in the zone; the first white try leaves it, the second runs on
		// after the win into the bullets that are still out, which no longer hit the hidden hero.
		string output = Host.Run(folder, ModeRuns.Play("wait 0.5", "press game modes", "wait 0.5", "press stay in white", "wait 0.5",
			"press LEVEL 43", "wait 0.5", "press start", ModeRuns.Moves("R30 S40"),
			"press LEVEL 43", "wait 0.5", "press start",
			ModeRuns.Moves("S18 R1 S1 L1 S47 L2 R1 L1 R2 S15 R1 L1 R2 S2 R1 S2 R2 S1 L6 S1 R1 L1 R1 L1 R1 S2 R1 S2 R1 S1 R1 L4 S13 R2 S1 L2 S46 L1 S2 R1 S2 L10 S30"),
			"show", "press back", "wait 0.5", "press back", "wait 0.5", "press follow green", "wait 0.5", "press LEVEL 51", "wait 0.5", "press start",
			ModeRuns.Moves("R2 S1 R3 S3 L2 R1 S2 R5 S1 R4 L1 R4 S2 R3 L1 S1 R1 S1 R2 S18 L2 R7 L1 S1 R3 S1 L1 R8 S1 L1 R7 S1 L1 S1 R3 S1 L1 R1 L1 S1 L1 S2 L1 S5 R3 L1 S1 R1 L2 S3 L1 R4 S2 R1 S1 R6 S1 R6 S1 R7 S1 L1 S1 R2 L1 R1 L1 R1 L1 S1 L1 S1 L2 S3 L1 S1 R2 L1 S3 L1 R9 S1 R3 L1 S1 L1 R3 S1 R1 S20"),
			"show", "press back", "wait 0.5", "show"));
		string firstTry = output.Substring(0, output.LastIndexOf("> press LEVEL 43"));
		Assert.Contains("DeathParticle", firstTry);
		Assert.DoesNotContain("Confetti", firstTry);
		string won = output.Substring(firstTry.Length);
		Assert.DoesNotContain("DeathParticle", won.Substring(0, won.IndexOf("> show")));
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("panel: HATS", shows[0]);
		Assert.Contains("panel: HATS", shows[1]);
		Assert.Contains("51/51", shows[2]);
		PlayerData save = SaveFile.Read(folder);
		Assert.All(save.StayInWhiteLevelsFinishedArray, Assert.True);
		Assert.All(save.StayInGreenLevelsFinishedArray, Assert.True);
		Assert.True(save.Hats[4] && save.Hats[5]);
		// The last red level plays in a host of its own: its moves are planned from a fresh start.
		output = Host.Run(folder, ModeRuns.Play("wait 0.5", "press game modes", "wait 0.5", "press avoid red", "wait 0.5",
			"press LEVEL 46", "wait 0.5", "press start", ModeRuns.Moves("R15 L1 R13 S4 R10 L1 R9 L1 R5 S1 R8 S1 R8 S3 R16 S4 R12 S3 R14 S2 R3 S2 R10 S3 R13 L1 R15 S4 R23 S30"), "show"));
		Assert.Contains("panel: HATS", output);
		save = SaveFile.Read(folder);
		Assert.All(save.AvoidRedLevelsFinishedArray, Assert.True);
		Assert.True(save.Hats[3]);

		// After a lost green level and a paused practice run the hidden zone has turned, yet white level 1
		// starts in its zone: running out of it ends the run within a second.
		output = Host.Play("press ok", "wait 1", "press game modes", "wait 0.5", "press follow green", "wait 0.5", "press LEVEL 1",
			"wait 0.5", "press start", "hold left", "wait 2", "release", "wait 6", "press back", "wait 0.5", "press practice", "wait 0.5",
			"press LEVEL 1", "wait 0.5", "press start", "hold right", "wait 1", "press pause", "wait 0.5", "press resume", "wait 13",
			"release", "wait 1.5", "press back", "wait 0.5", "press stay in white", "wait 0.5", "press LEVEL 1", "wait 0.5", "press start",
			"hold right", "wait 1");
		Assert.Contains("DeathParticle", output.Substring(output.LastIndexOf("> press stay in white")));
	}

	[Fact]
	public void GameModesTotalCountsTheFinishedLevelsOfAllFourModes()
	{
		string folder = SaveFile.Started(d =>
		{
			ModeRuns.Finish(d.AvoidRedLevelsFinishedArray, 2);
			ModeRuns.Finish(d.StayInWhiteLevelsFinishedArray, 1);
			ModeRuns.Finish(d.StayInGreenLevelsFinishedArray, 4);
		});
		string output = Host.Run(folder, "wait 0.5", "press game modes", "wait 0.5", "show", "press practice", "wait 0.5", "show",
			"press LEVEL 1", "wait 0.5", "press start", "hold right", "wait 14", "release", "wait 3", "show", "press back", "wait 0.5", "show");
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("Total: 7/197", shows[0]);
		Assert.Contains("LEVEL 1, LEVEL 2 (locked)", shows[1]);
		Assert.Contains("1/57", shows[2]);
		Assert.Contains("LEVEL 1, LEVEL 2, LEVEL 3 (locked)", shows[2]);
		Assert.Contains("Total: 8/197", shows[3]);
	}
}
