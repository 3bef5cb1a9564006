using Xunit;

/// <summary>Job 20: the worn hat is saved and put back at start; 100 diamonds bring a one-time prompt to the new-hat panel.</summary>
public class HatsTests
{
	[Fact]
	public void WornHatIsKeptAndTheHundredDiamondPromptLeadsToTheNewHatPanelOnce()
	{
		string data = Host.NewDataFolder();
		// The K purchase: +1000 diamonds, hat 1 worn, the hats panel; back on the main menu the prompt.
		string first = Host.Run(data, "press ok", "wait 1", "key K", "wait 1", "press back", "wait 0.5", "show",
			"press ok", "wait 0.5", "show", "press back", "wait 0.5", "show");
		string[] shows = first.Split("> show");
		Assert.Contains("You have 100 diamonds, lets go shopping!", shows[1]);
		Assert.Contains("panel: NEW HAT", shows[2]);
		Assert.Contains("1000", shows[2]);
		Assert.Contains("panel: HATS", shows[3]);

		string second = Host.Run(data, "show");
		Assert.DoesNotContain("lets go shopping", second);
		Assert.Equal(1, SaveFile.Read(data).CurrentHat);
	}
}
