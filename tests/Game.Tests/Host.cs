using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the program as a player does: a fresh host on its own data folder, fed a command script.</summary>
public static class Host
{
	/// <summary>A new, empty data folder.</summary>
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>Runs the host on the data folder with the commands (one a line) and returns all it printed.</summary>
	public static string Run(string dataFolder, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Example.dll")}\" --data \"{dataFolder}\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		using Process process = Process.Start(start);
		var error = process.StandardError.ReadToEndAsync();
		var output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(120000), "the host did not finish");
		return output.Result + error.Result;
	}

	/// <summary>Runs the host on a new data folder.</summary>
	public static string Play(params string[] commands) => Run(NewDataFolder(), commands);
}
