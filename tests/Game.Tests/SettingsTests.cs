using Xunit;

/// <summary>Job 13: the settings toggles apply at once, are saved and come back on the next start.</summary>
public class SettingsTests
{
	[Fact]
	public void TogglesApplyAtOnceAndAreRestoredOnTheNextStart()
	{
		string data = Host.NewDataFolder();
		string first = Host.Run(data, "press ok", "wait 1", "press settings", "wait 0.5", "show",
			"toggle sounds off", "toggle music off", "toggle alternative controls on", "toggle arrows off",
			"press back", "wait 0.5", "press play", "wait 1", "press start", "hold left", "wait 9", "show");
		// First launch: all on but the alternative controls; music on is volume 0.6.
		Assert.Contains("toggles: sounds: on, music: on, alternative controls: off, arrows: on", first);
		Assert.Contains("[sound] AudioManager volume 0.6", first);
		string afterToggles = first.Substring(first.IndexOf("> toggle sounds off"));
		Assert.Contains("[sound] AudioManager volume 0", afterToggles);
		Assert.DoesNotContain("[sound] AudioManager._Button", afterToggles);
		// Alternative controls: the left half now runs forward, a full lap.
		Assert.Contains("LEVEL : 2", afterToggles);

		string second = Host.Run(data, "press settings", "wait 0.5", "show", "toggle sounds on", "press back");
		Assert.Contains("[sound] AudioManager volume 0\n", second.Replace("\r", ""));
		Assert.Contains("toggles: sounds: off, music: off, alternative controls: on, arrows: off", second);
		Assert.DoesNotContain("_ButtonNormal", second);
		Assert.Contains("[sound] AudioManager._ButtonBack", second.Substring(second.IndexOf("> toggle sounds on")));
	}
}
