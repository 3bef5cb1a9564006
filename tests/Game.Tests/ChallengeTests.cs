/*
 * Opens the daily challenge through scripted menu presses on a seeded save and checks the screens
 * and events of the following attempts. The first test plays three attempts and checks the
 * countdown to the next 13:00 shown on the challenge screen. The second test seeds LastVisit one
 * second either side of the most recent 13:00 and checks whether the save rolls over to a new
 * challenge.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Job 7: the daily challenge and its 13:00 rollover.</summary>
public class ChallengeTests
{
	static readonly string[] Open = { "press game modes", "wait 0.5", "press daily", "wait 0.5", "show" };
	static readonly string[] Start = { "press start", "wait 0.5", "press start" };

	[Fact]
	public void SurvivingTheZoneWinsTheGiftOnceADay()
	{
		// before and after bracket the run, so the countdown check allows for the time the run
		// took.
		DateTime before = DateTime.Now;
		string folder = SaveFile.Started(d =>
		{
			d.TodayChallenge = 1; // stay in white, with a pattern the still hero survives
			d.TodayPatterForChallenge = 6;
			// A visit of now means no rollover happens when the challenge opens.
			d.LastVisit = ModeRuns.Parts(DateTime.Now);
		});
		// Three attempts follow: one that leaves the zone, one that outlasts the 20 seconds and
		// opens the gift, and one after the challenge is completed.
		string output = Host.Run(folder, ModeRuns.Play(Open,
			Start, "hold right", "wait 3", "release", "wait 5", "show", // leaves the zone: lost
			Start, "wait 21", "show", "press open", "wait 4", "press continue", "wait 0.5", "show",
			Start, "wait 24", "show"));
		DateTime after = DateTime.Now;
		string[] shows = output.Split("> show").Skip(1).ToArray();

		Assert.Contains("STAY IN WHITE AREA AND SURVIVE FOR 20 SECONDS", shows[0]);
		Assert.Contains("REWARD: GIFT", shows[0]);
		// The countdown to the next 13:00, h:mm:ss (mm:ss in the last hour).
		string timer = Regex.Match(shows[0], @"\| ((\d+:)?\d\d:\d\d) \|").Groups[1].Value;
		// A five-character timer is mm:ss and gets "0:" in front, so "59:30" parses as 0:59:30.
		TimeSpan left = TimeSpan.ParseExact(timer.Length > 5 ? timer : "0:" + timer, @"h\:mm\:ss", null);
		// The shown time must lie between the time left at after and the time left at before, each
		// widened by 2 seconds.
		Assert.InRange(left, Next13(after) - after - TimeSpan.FromSeconds(2), Next13(before) - before + TimeSpan.FromSeconds(2));

		Assert.Contains("panel: CHALLENGE", shows[1]);
		Assert.Contains("panel: FREE GIFT", shows[2]);
		Assert.Contains("COMPLETED", shows[3]);
		Assert.Contains("panel: CHALLENGE", shows[4]);
		Assert.Equal(3, ModeRuns.Count(output, "Challenge_Started"));
		Assert.Equal(2, ModeRuns.Count(output, "Challenge_Finished"));
		// The gift panel appears once, so the third survival grants no second gift.
		Assert.Equal(1, ModeRuns.Count(output, "panel: FREE GIFT"));
		PlayerData save = SaveFile.Read(folder);
		Assert.Equal(100, save.DiamondAmount);
		Assert.True(save.IsChallengeCompletedToday);
	}

	/// <summary>
	/// From 13:00 on, Date plus 37 hours is the next day's 13:00; before 13:00 it is today's. For
	/// example, 14:05 gives tomorrow 13:00 and 09:00 gives today 13:00.
	/// </summary>
	static DateTime Next13(DateTime t) => t.Date.AddHours(t.Hour >= 13 ? 37 : 13);

	[Fact]
	public void ANewChallengeComesOnceThe1300AfterTheLastVisitHasPassed()
	{
		DateTime now = DateTime.Now;
		// From 13:00 on, this is today's 13:00; before that, Date minus 11 hours is yesterday's
		// 13:00. For example, 08:00 gives yesterday 13:00.
		DateTime last1300 = now.Date.AddHours(now.Hour >= 13 ? 13 : -11);
		foreach (bool passed in new[] { true, false })
		{
			// One second before the last 13:00 means a 13:00 has passed since the visit; a visit
			// exactly at 13:00 counts as not passed.
			DateTime visit = passed ? last1300.AddSeconds(-1) : last1300;
			string folder = SaveFile.Started(d =>
			{
				d.LastVisit = ModeRuns.Parts(visit);
				d.IsChallengeCompletedToday = true;
				d.TodayChallenge = 2;
			});
			string shown = Host.Run(folder, Open);
			PlayerData save = SaveFile.Read(folder);
			Assert.Equal(!passed, save.IsChallengeCompletedToday);
			Assert.Contains(passed ? "REWARD: GIFT" : "COMPLETED", shown);
			// When a 13:00 has passed, LastVisit must be rewritten; otherwise the seeded value
			// stays.
			Assert.Equal(!passed, ModeRuns.Parts(visit).SequenceEqual(save.LastVisit));
			// Without a rollover, the seeded challenge 2 stays and its screen shows FOLLOW GREEN
			// AREA.
			if (!passed)
				Assert.Contains("FOLLOW GREEN AREA", shown);
		}
	}
}
