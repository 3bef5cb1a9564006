using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

#pragma warning disable SYSLIB0011

/// <summary>The save file as the game writes it (BinaryFormatter, PlayerData), read and written by the tests.</summary>
static class SaveFile
{
	static SaveFile() => AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);

	public static string In(string folder) => Path.Combine(folder, "muertedash_data.dat");

	public static PlayerData Read(string folder)
	{
		using FileStream file = File.OpenRead(In(folder));
		return (PlayerData)new BinaryFormatter { Binder = new PlayerDataBinder() }.Deserialize(file);
	}

	/// <summary>Writes the data as the save file of the folder (a new one if none is given) and returns the folder.</summary>
	public static string Write(object data, string folder = null)
	{
		folder ??= Host.NewDataFolder();
		using FileStream file = File.Create(In(folder));
		new BinaryFormatter().Serialize(file, data);
		return folder;
	}

	static byte[] _started;

	/// <summary>A new data folder holding the save of a game started once (update popup seen), changed by edit.</summary>
	public static string Started(Action<PlayerData> edit)
	{
		if (_started == null)
		{
			string first = Host.NewDataFolder();
			Host.Run(first);
			_started = File.ReadAllBytes(In(first));
		}
		string folder = Host.NewDataFolder();
		File.WriteAllBytes(In(folder), _started);
		PlayerData data = Read(folder);
		data.UpdateCounter = 1;
		edit(data);
		return Write(data, folder);
	}
}

/// <summary>Job 25: a save file that is not the game's data, or is damaged, is replaced and the game starts clean.</summary>
public class SaveFileTests
{
	[Fact]
	public void AFileHoldingOtherDataIsReplacedAndTheGameStartsClean()
	{
		string folder = SaveFile.Write("not the game's data");
		string output = Host.Run(folder, "show");
		Assert.Contains("panel: EndPanel (also shown: NewUpdatePanelBG, NewUpdatePanel)", output);
		Assert.Contains("texts: HIGH SCORE | LEVEL 1 | 0", output);
		Assert.Equal(0, SaveFile.Read(folder).HighScore);
	}

	[Fact]
	public void ResetClearsADamagedSaveButKeepsTheBestOfAnIncompleteOneOnce()
	{
		// Damaged: the file breaks off, nothing of it is read.
		string damaged = SaveFile.Write(new PlayerData { HighScore = 300, WasResetOnce = true });
		File.WriteAllBytes(SaveFile.In(damaged), File.ReadAllBytes(SaveFile.In(damaged))[..200]);
		Assert.Contains("texts: HIGH SCORE | LEVEL 1 | 0", Host.Run(damaged, "show"));

		// The game's data without its tables: read up to the missing one, then reset keeping the
		// best (stored flag set) and clearing the flag, so the next reset clears everything.
		string incomplete = SaveFile.Write(new PlayerData { HighScore = 300, WasResetOnce = true });
		Assert.Contains("texts: HIGH SCORE | LEVEL 4 | 300", Host.Run(incomplete, "show"));
		PlayerData saved = SaveFile.Read(incomplete);
		Assert.Equal(300, saved.HighScore);
		Assert.False(saved.WasResetOnce);
		Assert.Equal(66, saved.Hats.Length);
	}

	[Fact]
	public void ASaveFromBeforeAnUpdateThatAddedHatsKeepsItsHatsAndDiamonds()
	{
		string folder = SaveFile.Started(data =>
		{
			data.Hats = new bool[63];
			data.Hats[1] = true;
			data.CurrentHat = 1;
			data.HatsPrices = new string[63];
			data.DiamondAmount = 500;
		});
		Host.Run(folder, "show");
		PlayerData saved = SaveFile.Read(folder);
		Assert.True(saved.Hats[1]);
		Assert.Equal(1, saved.CurrentHat);
		Assert.Equal(500, saved.DiamondAmount);
		Assert.Equal(66, saved.Hats.Length);
	}
}
