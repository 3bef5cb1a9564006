/*
 * Plays scripted sessions through Host.Play and Host.Run, where each step is a command such as
 * press, wait, key, network on or off, or show, and then checks the printed output. The output is
 * cut at each "> show" echo so that the panel and texts shown there can be checked. Count tallies
 * event and ad lines. SaveFile.Read checks the save once the session has returned. A run that
 * needs a starting save gets a folder from SaveFile.Started, whose lambda sets PlayerData fields,
 * or a fresh one from Host.NewDataFolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 4, 17, 18 and 19: save me, rate us, the ads and the no-ads purchase.</summary>
public class AdsTests
{
	/// <summary>
	/// Regex.Escape makes the part match literally, so Count("a.b axb", "a.b") is 1, not 2; matches
	/// do not overlap.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	[Fact]
	public void SaveMeOfflineEndsTheRunAndTheVideoBringsTheHeroBackPaused()
	{
		// One round stands still from the start until the hero dies at level 0, so each round adds
		// one Endless_Death_0 line.
		string[] round = { "press play", "wait 0.5", "press start", "wait 4.5" };
		string output = Host.Play(new[] { "press ok" }
			.Concat(round).Concat(new[] { "network off", "press save me", "wait 0.3", "show", "press ok", "network on", "wait 1", "show" })
			.Concat(round).Concat(new[] { "press save me", "wait 0.5", "show", "press resume", "wait 3", "show" }).ToArray());
		// Skip(1) drops the text before the first show, and each piece runs on to the next ">
		// show", so it also holds the echoes and output of the commands that follow it.
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("Connect to Internet to continue by watching ad.", shows[0]);
		Assert.Contains("panel: EndPanel", shows[1]);
		Assert.Contains("PausePanel", shows[2]);
		Assert.Contains("resume", shows[2]);
		// The offline press gives no watched event, so the single count is the online save me of
		// the second round.
		Assert.Equal(1, Count(output, "AD_Save_Watched"));
		// Play went on after resume: the hero met the next bullet.
		Assert.Equal(3, Count(output, "Endless_Death_0"));

		// The network drops during three videos, then stays on: a new save me loads its video again.
		string[] dropped = round.Concat(new[] { "press save me", "network off", "wait 3", "network on", "press resume", "wait 12" }).ToArray();
		string back = Host.Play(new[] { "press ok" }.Concat(Enumerable.Repeat(dropped, 3).SelectMany(r => r))
			.Concat(round).Concat(new[] { "press save me", "wait 3", "show" }).ToArray());
		// Only the text after the last show is checked, so a PausePanel from one of the dropped
		// rounds cannot satisfy it.
		Assert.Contains("PausePanel", back.Substring(back.LastIndexOf("> show")));
	}

	[Fact]
	public void RateUsAfterEnoughRoundsOpensTheStoreOnAVote()
	{
		string folder = SaveFile.Started(d => d.RateUsOverflowCounter = 39);
		// A follow-green round counts one, reaching the first threshold of 40.
		string output = Host.Run(folder, "press game modes", "wait 0.5", "press follow green", "wait 0.5",
			"press level 1", "wait 0.5", "press start", "wait 6.5", "show", "press no", "wait 0.5", "show", "press yes");
		// Two shows: the first question after the round, then the follow-up after "press no".
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("DO YOU LIKE PLAYING", shows[0]);
		Assert.Contains("LET US KNOW WHY?", shows[1]);
		// The [url] line comes from "press yes", which follows the last show, so it lands in
		// shows[1], the piece that runs to the end of the output.
		Assert.Contains("[url] market://details?id=", shows[1]);
		PlayerData save = SaveFile.Read(folder);
		Assert.True(save.PlayerVotedInStore);
		Assert.True(save.InterstitialAdsEnabled);

		// "Later" on the second question starts the count again, and the save keeps it.
		string later = SaveFile.Started(d => d.RateUsOverflowCounter = 39);
		Host.Run(later, "press game modes", "wait 0.5", "press follow green", "wait 0.5",
			"press level 1", "wait 0.5", "press start", "wait 6.5", "press no", "wait 0.5", "press no");
		// The counter is read from the save, so this also checks that the reset was written out.
		Assert.Equal(0, SaveFile.Read(later).RateUsOverflowCounter);
	}

	[Fact]
	public void VideoPreloadsBannerShowsOffPlayInterstitialEveryFifthStart()
	{
		// Starts from a played save with interstitials switched on.
		string folder = SaveFile.Started(d => d.InterstitialAdsEnabled = true);
		// Each round dies standing, declines save me, and waits for the menu.
		string[] round = { "press play", "wait 0.5", "press start", "wait 4.5", "press no thanks", "wait 1" };
		// Four full rounds and then a fifth "press play", which is the fifth start.
		string output = Host.Run(folder, Enumerable.Repeat(round, 4).SelectMany(r => r).Append("press play").ToArray());
		// Text before the first "> " echo is startup output, so the rewarded video must begin
		// loading before any command.
		Assert.Contains("[ads] rewarded video loading", output.Substring(0, output.IndexOf("> ")));
		// IndexOf gives -1 when no banner line exists, which also fails this check.
		Assert.True(output.IndexOf("[ads] banner shown") > output.IndexOf("> press no thanks"));
		Assert.Equal(1, Count(output, "[ads] interstitial shown"));
		// The single interstitial must follow the last "press play", the fifth start, and not any
		// earlier one.
		Assert.True(output.IndexOf("[ads] interstitial shown") > output.LastIndexOf("> press play"));
	}

	[Fact]
	public void KeyKBuysNoAdsWithDiamondsAndHatOne()
	{
		string folder = Host.NewDataFolder();
		// "key K" on the settings panel makes the no-ads purchase. The trailing wait 4 gives a
		// banner time to appear if one were due.
		string output = Host.Run(folder, "press ok", "press settings", "wait 0.5", "key K", "wait 0.5", "show",
			"press back", "wait 0.5", "show", "wait 4");
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("panel: HATS", shows[0]);
		Assert.Contains("panel: SETTINGS", shows[1]);
		// The restore purchase button is gone once no-ads is owned.
		Assert.DoesNotContain("restore purchase", shows[1]);
		Assert.DoesNotContain("[ads] banner", output);
		PlayerData save = SaveFile.Read(folder);
		Assert.True(save.HaveNoAds);
		// The save shows the purchase gave 1000 diamonds and unlocked and equipped hat 1.
		Assert.Equal(1000, save.DiamondAmount);
		Assert.Equal(1, save.CurrentHat);
		Assert.True(save.Hats[1]);
	}
}
