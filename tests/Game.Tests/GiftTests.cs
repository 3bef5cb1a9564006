/*
 * Drives the game host through command scripts, starting from prepared saves, and checks the free
 * gift's payout, lock and cooldown, then the ad gift's offline refusal and repeated reward.
 * Countdown turns the end panel's printed timer into seconds and returns -1 when no timer is
 * shown. The countdown asserts use ranges because real time passes between writing the save and
 * the host printing its menu.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 11 and 12: the free gift with its cooldown, and the ad gift.</summary>
public class GiftTests
{
	/// <summary>Seconds left on the end panel's gift countdown ("mm:ss" or "h:mm:ss"), or -1.</summary>
	static int Countdown(string show)
	{
		// The timer sits between "| " and either " |" or a line end, and the hours are optional:
		// "| 1:02:03 |" gives 3600 + 120 + 3 = 3723, and "| 04:59\n" gives 299.
		Match m = Regex.Match(show, @"\| (?:(\d+):)?(\d\d):(\d\d)(?: \||\r?\n)");
		return !m.Success ? -1 : (m.Groups[1].Success ? int.Parse(m.Groups[1].Value) * 3600 : 0) + int.Parse(m.Groups[2].Value) * 60 + int.Parse(m.Groups[3].Value);
	}

	[Fact]
	public void FreeGiftPaysFromTheTableThenLocksTheButtonWithACountdown()
	{
		// Marks the 100-diamond prompt as already shown, so it cannot interrupt the script once
		// the gift's diamonds arrive.
		string folder = SaveFile.Started(d => d.Was100diamondsPopapWasShown = true);
		string output = Host.Run(folder, "press free gift", "wait 0.5", "press open", "wait 3.5",
			"press continue", "wait 0.5", "show", "press free gift");
		string menu = output.Substring(output.LastIndexOf("> show"));
		// One gift taken means a 5-minute cooldown, so some time between 4:00 and 4:59 should
		// remain.
		Assert.InRange(Countdown(menu), 4 * 60, 5 * 60 - 1);
		Assert.Contains("free gift (locked)", menu);
		Assert.Contains("'free gift' cannot be tapped now", menu);
		PlayerData save = SaveFile.Read(folder);
		Assert.Equal(1, save.GiftCounter);
		Assert.InRange(save.DiamondAmount, 100, 150);
	}

	/// <summary>The cooldown after the Nth gift is 0, 5, 15, 60, then 360 minutes for every later gift.</summary>
	[Fact]
	public void CooldownFollowsTheSavedGiftCount()
	{
		// Pairs of saved gift count and expected minutes; count 7 checks that every gift past the
		// table keeps 360.
		foreach ((int count, int minutes) in new[] { (0, 0), (2, 15), (3, 60), (7, 360) })
		{
			DateTime last = DateTime.Now.AddSeconds(-30);
			string folder = SaveFile.Started(d =>
			{
				d.GiftCounter = count;
				d.FreeGiftTime = new[] { last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second };
			});
			string menu = Host.Run(folder, "show");
			if (minutes == 0)
			{
				Assert.Equal(-1, Countdown(menu));
				Assert.DoesNotContain("free gift (locked)", menu);
			}
			else
			{
				// The last gift was 30 s ago, so at most minutes*60-30 remains; the lower bound
				// allows two more minutes for host start-up.
				Assert.InRange(Countdown(menu), minutes * 60 - 150, minutes * 60 - 30);
			}
		}
	}

	[Fact]
	public void AdGiftThanksAndGivesThirtyDiamondsEachTime()
	{
		string folder = SaveFile.Started(d => { });
		string[] adGift = { "press ad gift", "wait 1", "show", "press open", "wait 3.5", "press continue", "wait 0.5" };
		// The first press is made offline, so only its message appears; 60 diamonds at the end
		// proves only the two online gifts paid 30 each.
		string output = Host.Run(folder, new[] { "network off", "press ad gift", "wait 0.3", "show", "press ok", "network on" }
			.Concat(adGift).Concat(adGift).Concat(new[] { "show" }).ToArray());
		Assert.Contains("Connect to Internet to receive award for watching ad.", output);
		Assert.Equal(2, Regex.Matches(output, @"panel: FREE GIFT.*\ntexts: .*Thank you!").Count);
		Assert.Contains("panel: EndPanel", output.Substring(output.LastIndexOf("> show")));
		Assert.Equal(60, SaveFile.Read(folder).DiamondAmount);
	}
}
