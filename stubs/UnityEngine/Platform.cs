// Plain stand-in for the Unity engine's device services (not the real UnityEngine): input that the
// host sets, screen, application paths and network state, PlayerPrefs in a file, and the console log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Space, Escape, K }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys as the host sets them: a touch begins, stays until cleared, then ends for one frame.</summary>
	public static class Input
	{
		private static Touch? _touch;
		private static bool _released;
		private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();

		public static void SetTouch(Vector2 screenPosition)
		{
			_touch = new Touch { position = screenPosition, phase = _touch == null ? TouchPhase.Began : TouchPhase.Moved };
			_released = false;
		}
		public static void ClearTouches() { if (_touch != null) _released = true; }
		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode key) => Pressed.Add(key);

		internal static void BeginFrame()
		{
			Down.Clear();
			Down.UnionWith(Pressed);
			Pressed.Clear();
			if (_touch is Touch t && _released) _touch = new Touch { position = t.position, phase = TouchPhase.Ended };
		}

		internal static void EndFrame()
		{
			if (_touch is Touch t)
				_touch = t.phase == TouchPhase.Ended ? (Touch?)null : new Touch { position = t.position, phase = TouchPhase.Stationary };
			if (_touch == null) _released = false;
		}

		public static Touch[] touches => _touch is Touch t ? new[] { t } : new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Both this and GetKeyDown are true only in the one frame after PressKey, while Unity's
		/// GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => Down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
		/// <summary>
		/// Always 0 for every axis name, while Unity returns the axis input and throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => 0f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		private static string _persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static string persistentDataPath
		{
			get => _persistentDataPath;
			set { _persistentDataPath = value; PlayerPrefs.Reload(); }
		}
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool quitRequested { get; private set; }
		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
		public static void Quit() => quitRequested = true;
	}

	/// <summary>Integer preferences kept in a text file in the data folder, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> _values;
		private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		internal static void Reload() => _values = null;

		private static Dictionary<string, int> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) _values[line.Substring(0, eq)] = v;
					}
				return _values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		/// <summary>
		/// Writes the file on every call, while Unity writes PlayerPrefs to disk only on
		/// PlayerPrefs.Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
