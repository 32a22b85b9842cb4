// Stand-in for the Unity engine (not the engine): input, time, random numbers, saved preferences
// and the application. The start sets the input and the frame time; preferences are kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space,
		Z,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		private static bool held, down, up;
		private static readonly List<KeyCode> keysUp = new List<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		/// <summary>
		/// For the start: the finger is down, or lifted, from the next frame on.
		/// </summary>
		public static void SetMouseButton(bool pressed)
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		/// <summary>
		/// For the start: the key is released on the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		internal static void EndFrame()
		{
			down = false;
			up = false;
			keysUp.Clear();
		}

		internal static void Clear()
		{
			held = false;
			EndFrame();
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>
		/// The maximum is excluded; where it is not above the minimum, the minimum comes back.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	/// <summary>
	/// Each key holds an int or a string; a missing key reads as 0 or "". Save writes them all to
	/// the file that Open named.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string file;

		/// <summary>
		/// For the start and the tests: keeps progress in this file, and reads what it holds.
		/// </summary>
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) { return; }
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t', 3);
				if (parts.Length < 3) { continue; }
				values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
			}
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string text ? text : string.Empty; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (file == null) { return; }
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address and opens nothing.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

		/// <summary>
		/// Asks the running game to end after the frame.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}
}
