/*
 * Plays the host through scripts and checks the tagged log lines that each service prints:
 * "[games]", "[notification]", "[analytics]" and "[screenshot]". Most checks slice the output
 * between the echoed commands ("> command"), so that each assertion sees only what one step
 * printed. The screenshot test also sets Application.persistentDataPath to the same data folder
 * inside the test process, so the utility's path points at the file the host wrote.
 */
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins.Demo;
using Xunit;

/// <summary>Jobs 21, 22, 23 and 27: leaderboard and achievements, notifications, analytics, the screenshot utility.</summary>
public class ServicesTests
{
	/// <summary>Job 21.</summary>
	[Fact]
	public void LeaderboardOpensOnlineAndAchievementsUnlockByLevel()
	{
		string output = Host.Play("press ok", "wait 1", "press leaderboard",
			"network off", "press leaderboard", "wait 0.5", "show", "press ok", "network on",
			"press play", "wait 1", "press start", "hold right", "wait 15");
		Assert.Contains("[games] signed in", output);
		// Covers the span from the first, online leaderboard press up to going offline, where the
		// zero score is posted before the board opens.
		string online = output.Substring(output.IndexOf("> press leaderboard"), output.IndexOf("> network off") - output.IndexOf("> press leaderboard"));
		Assert.Contains("[games] score 0 posted to LEADERBOARD_ID_PLACEHOLDER", online);
		Assert.Contains("[games] leaderboard LEADERBOARD_ID_PLACEHOLDER shown", online);
		// Covers the offline span: the press only brings the connect message, and no board is
		// shown.
		string offline = output.Substring(output.IndexOf("> network off"), output.IndexOf("> network on") - output.IndexOf("> network off"));
		Assert.Contains("Connect to Internet to check Leaderboards.", offline);
		Assert.DoesNotContain("[games] leaderboard", offline);
		// The third lap starts level 2.
		Assert.Contains("[games] achievement ACHIEVEMENT_ID_1 progress 100", output);
		Assert.DoesNotContain("ACHIEVEMENT_ID_2", output);
	}

	/// <summary>Job 22.</summary>
	[Fact]
	public void BackgroundSchedulesRemindersForegroundClearsThemQuitSchedulesThem()
	{
		string output = Host.Play("press ok", "wait 1", "background", "foreground",
			"press free gift", "wait 0.5", "press open", "wait 3", "press continue", "wait 1",
			"background", "foreground",
			"press ok", "wait 0.5", "press back", "wait 0.5", "press back", "wait 0.5", "key Escape", "wait 0.5", "press yes");
		// Splitting on the command echo gives one element per command together with what it
		// printed.
		string[] steps = output.Split("> ");
		string[] backgrounds = System.Array.FindAll(steps, step => step.StartsWith("background"));
		// No gift taken yet: only the daily reminder; after the gift, the gift's too.
		Assert.Contains("[notification] 1 in ", backgrounds[0]);
		Assert.DoesNotContain("[notification] 2 in ", backgrounds[0]);
		Assert.Matches(@"\[notification\] 1 in \d+ s: Daily Challenge is waiting!", backgrounds[1]);
		Assert.Matches(@"\[notification\] 2 in \d+ s: Yo! Your free gift is waiting!", backgrounds[1]);
		Assert.All(System.Array.FindAll(steps, step => step.StartsWith("foreground")), step => Assert.Contains("[notification] cleared", step));
		// Quitting from the main menu's "Do you want to quit?".
		Assert.Contains("[notification] 1 in ", steps[steps.Length - 1]);
		Assert.Contains("[notification] 2 in ", steps[steps.Length - 1]);
	}

	/// <summary>Job 23.</summary>
	[Fact]
	public void AnalyticsLogsAdsTutorialDeathsStartsAndWins()
	{
		string output = Host.Play("press ok", "wait 1",
			"press game modes", "wait 0.5", "press practice", "wait 0.5", "press LEVEL 1", "wait 0.5", "press start", "hold right", "wait 15",
			"release", "press back", "wait 0.5", "press back", "wait 0.5",
			"press play", "wait 1", "press start", "hold right", "wait 9", "release", "wait 5", "press save me", "wait 3");
		// Carriage returns are removed so that Windows line endings cannot break the exact
		// comparison below.
		string[] events = System.Array.FindAll(output.Replace("\r", "").Split('\n'), l => l.StartsWith("[analytics]"));
		// Exact equality also fixes the order and rules out any other analytics line: practice
		// first, then the tutorial on the first endless play, the death, and the ad save.
		Assert.Equal(new[]
		{
			"[analytics] Practice_Start_0 value=1", "[analytics] Practice_Finished_0 value=1",
			"[analytics] Tutorial_Start value=1", "[analytics] Tutorial_Finished value=1",
			"[analytics] Endless_Death_1 value=1", "[analytics] Endless_Death_Pattern_1 value=1",
			"[analytics] AD_Save_Started value=1", "[analytics] AD_Save_Watched value=1",
		}, events);
	}

	/// <summary>Job 27.</summary>
	[Fact]
	public void ScreenshotIsCapturedIntoTheDataFolder()
	{
		string data = Host.NewDataFolder();
		Assert.Contains("[screenshot] Screenshot.png", Host.Run(data));
		Application.persistentDataPath = data;
		Assert.Equal(Path.Combine(data, "Screenshot.png"), Utility.GetScreenshotPath());
		Assert.True(File.Exists(Utility.GetScreenshotPath()));
	}
}
