using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Job 14 (pause and resume) and job 24 (presentation).</summary>
public class PauseAndPresentationTests
{
	[Fact]
	public void PauseButtonOrLostFocusFreezesTheRunAndTheModeTimerUntilResume()
	{
		string output = Host.Play("press ok", "wait 1", "press play", "wait 0.5", "press start", "hold right", "wait 3",
			"press pause", "wait 10", "show", "press resume", "wait 2", "show", "background", "foreground", "wait 10", "show",
			"press resume", "wait 1", "show", "release", "wait 6", "press no thanks", "wait 2",
			"press game modes", "wait 0.6", "press stay in white", "wait 0.6", "press LEVEL 1", "wait 0.6", "press start", "wait 3",
			"background", "foreground", "show", "wait 8", "show", "press resume", "wait 2", "show");
		string[][] t = EndlessTests.Texts(output);
		int[] score = t.Take(4).Select(s => int.Parse(s[0])).ToArray();
		// Held right all along: the hero moves only between a resume and the next pause, and standing
		// paused in the aimed pattern for 10 s it is never hit.
		Assert.True(score[1] > score[0] + 20 && score[2] == score[1] && score[3] > score[2] + 10, string.Join(",", score));
		string paused = output.Substring(output.IndexOf("> press pause"), output.IndexOf("> release") - output.IndexOf("> press pause"));
		Assert.DoesNotContain("DeathParticle", paused);
		Assert.Equal(2, Regex.Matches(paused, "^panel: GamePanel .*PausePanel", RegexOptions.Multiline).Count);
		// The mode's countdown stands still while paused and runs on after resume.
		Assert.Equal(t[4][0], t[5][0]);
		Assert.True(int.Parse(t[6][0]) < int.Parse(t[5][0]));
	}

	[Fact]
	public void PresentationRunsThroughAFullRunWithoutErrors()
	{
		// Fly-in, two laps (theme steps, spiral, shakes, faces), death, a save, the skull's full
		// growth after the second death, then the main menu with its peeking skull.
		string output = Host.Play("press ok", "wait 1", "press play", "wait 0.5", "press start", "hold right", "wait 14", "show",
			"release", "wait 6", "press save me", "wait 1", "press resume", "wait 12", "wait 12", "show");
		Assert.DoesNotContain("Exception", output);
		int start = output.IndexOf("_FlyingSkullStart"), landed = output.IndexOf("_FlyingSkullFinished");
		Assert.True(start > 0 && landed > start && output.IndexOf("_SkullSmokeParticleEffect") > landed);
		Assert.Equal(2, Regex.Matches(output, @"\[fx\] LvlUpParticle").Count);
		Assert.Equal(2, Regex.Matches(output, @"\[fx\] DeathParticle").Count);
		string[][] t = EndlessTests.Texts(output);
		Assert.Matches("^[0-9]+$", t[0][2]);
		Assert.Matches("panel: EndPanel", output.Substring(output.LastIndexOf("> show")));
		Assert.Contains("LEVEL 3", t[1]);
	}
}
