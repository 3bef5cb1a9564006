using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the level patterns file (src/Levels.txt) into RespawnController, as Unity loads the
/// ScriptableLvlDesign assets and index tables set on it in the inspector.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Sets _LvlTable to one ScriptableLvlDesign per "pattern" line, in file order, and
	/// _LvlTableRed, _LvlTableWhite and _LvlTableGreen to the numbers of the "red", "white" and
	/// "green" lines. Must run before the controller's Start, which sorts the patterns into tiers.
	/// </summary>
	public static void Fill(RespawnController respawn, string path)
	{
		List<ScriptableLvlDesign> patterns = new List<ScriptableLvlDesign>();
		Dictionary<string, List<int>> tables = new Dictionary<string, List<int>>
		{
			{ "red", new List<int>() },
			{ "white", new List<int>() },
			{ "green", new List<int>() }
		};

		int lineNumber = 0;
		foreach (string text in File.ReadLines(path))
		{
			lineNumber++;
			string where = path + ":" + lineNumber;
			int comment = text.IndexOf('#');
			string[] words = (comment < 0 ? text : text.Substring(0, comment)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			if (words[0] == "pattern")
			{
				patterns.Add(ReadPattern(words, patterns.Count, where));
			}
			else if (tables.ContainsKey(words[0]))
			{
				for (int i = 1; i < words.Length; i++)
					tables[words[0]].Add(ReadInt(words[i], where));
			}
			else
			{
				throw new FormatException(where + ": unknown line \"" + words[0] + "\"");
			}
		}

		foreach (KeyValuePair<string, List<int>> table in tables)
		{
			foreach (int index in table.Value)
			{
				if (index < 0 || index >= patterns.Count)
					throw new FormatException(path + ": " + table.Key + " names pattern " + index + ", which does not exist");
			}
		}

		SetField(respawn, "_LvlTable", patterns.ToArray());
		SetField(respawn, "_LvlTableRed", tables["red"].ToArray());
		SetField(respawn, "_LvlTableWhite", tables["white"].ToArray());
		SetField(respawn, "_LvlTableGreen", tables["green"].ToArray());
	}

	/// <summary>
	/// words: "pattern", its index, then the fourteen values in the order the file's header lists.
	/// </summary>
	static ScriptableLvlDesign ReadPattern(string[] words, int expectedIndex, string where)
	{
		if (words.Length != 16)
			throw new FormatException(where + ": a pattern line needs its index and 14 values, found " + (words.Length - 1) + " words");
		if (ReadInt(words[1], where) != expectedIndex)
			throw new FormatException(where + ": pattern " + words[1] + " is entry " + expectedIndex + " of the table");

		ScriptableLvlDesign design = ScriptableObject.CreateInstance<ScriptableLvlDesign>();
		design.name = "Pattern " + expectedIndex;
		design.DifficultyLevel = ReadEnum<DifficultyLevel>(words[2], where);
		design.SpawnerRotation = ReadEnum<RotationType>(words[3], where);
		design.SpawnerSpeed = ReadFloat(words[4], where);
		design.BulletSpeed = ReadFloat(words[5], where);
		design.Size = ReadFloat(words[6], where);
		design.BulletsCount = ReadInts(words[7], where);
		design.WaveTime = ReadFloat(words[8], where);
		design.BulletsInWave = ReadInt(words[9], where);
		design.PauseInWave = ReadInt(words[10], where);
		design.PulsingSpeed = ReadFloat(words[11], where);
		design.PulsingPower = ReadFloat(words[12], where);
		design.ChangeDirSpeed = ReadFloat(words[13], where);
		design.ChangeDirAngle = ReadInts(words[14], where);
		design.AccelerationPower = ReadFloat(words[15], where);

		// An empty BulletsCount would throw inside RespawnController.ShootBullets.
		if (design.BulletsCount.Length == 0)
			throw new FormatException(where + ": BulletsCount needs at least one number");
		return design;
	}

	/// <summary>
	/// Comma-separated list; "-" is an empty array, as Unity serializes an unset array.
	/// </summary>
	static int[] ReadInts(string word, string where)
	{
		if (word == "-")
			return new int[0];
		string[] parts = word.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			values[i] = ReadInt(parts[i], where);
		return values;
	}

	static int ReadInt(string word, string where)
	{
		int value;
		if (!int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			throw new FormatException(where + ": \"" + word + "\" is not a whole number");
		return value;
	}

	static float ReadFloat(string word, string where)
	{
		float value;
		if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			throw new FormatException(where + ": \"" + word + "\" is not a number");
		return value;
	}

	static T ReadEnum<T>(string word, string where) where T : struct, Enum
	{
		T value;
		if (!Enum.TryParse(word, false, out value) || !Enum.IsDefined(typeof(T), value))
			throw new FormatException(where + ": \"" + word + "\" is not a " + typeof(T).Name);
		return value;
	}

	static void SetField(RespawnController respawn, string name, object value)
	{
		typeof(RespawnController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(respawn, value);
	}
}
