using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part for the start: runs frames at a fixed time step, delivers a player's taps and
/// keys, and prints what the screen shows.
/// </summary>
public static class Runner
{
	public const int FramesPerSecond = 30;

	/// <summary>
	/// A fresh scene over the progress kept in that file; its first second of frames has run.
	/// </summary>
	public static void NewGame (string progressFile)
	{
		Engine.Reset ();
		PlayerPrefs.Open (progressFile);
		Time.deltaTime = 1f / FramesPerSecond;
		Scene.Build ();
		Frames (FramesPerSecond);
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count && !Engine.quitRequested; i++) {
			Engine.RunFrame ();
		}
	}

	/// <summary>
	/// tap NAME, key NAME (Space, Z, Escape) or wait SECONDS; then about a second passes.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words [1].Trim () : string.Empty;
		if (words.Length == 0) {
			return;
		}
		if (words [0] == "tap") {
			Tap (argument);
		} else if (words [0] == "key" && Enum.TryParse (argument, out KeyCode key)) {
			Input.ReleaseKey (key);
		} else if (words [0] == "wait") {
			Frames ((int)(float.Parse (argument, CultureInfo.InvariantCulture) * FramesPerSecond));
		} else {
			Console.WriteLine ("unknown command: " + line);
		}
		Frames (FramesPerSecond);
	}

	/// <summary>
	/// Presses and releases over the centre of the visible object of that name, as a finger would.
	/// </summary>
	public static void Tap (string name)
	{
		GameObject target = GameObject.Find (name);
		if (target == null || !InView (target.transform.position)) {
			Console.WriteLine ("nothing visible is named " + name);
			return;
		}
		Input.mousePosition = Camera.main.WorldToScreenPoint (target.transform.position);
		Input.SetMouseButton (true);
		Frames (1);
		Input.SetMouseButton (false);
		Frames (1);
	}

	/// <summary>
	/// The visible sprites (object and sprite name, the colour where it is not white) and texts,
	/// top to bottom.
	/// </summary>
	public static string Screen ()
	{
		List<KeyValuePair<Vector3, string>> shown = new List<KeyValuePair<Vector3, string>> ();
		foreach (GameObject obj in Engine.Objects) {
			Vector3 position = obj.transform.position;
			if (!obj.activeInHierarchy || !InView (position)) {
				continue;
			}
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer> ();
			if (sprite != null && sprite.sprite != null) {
				shown.Add (new KeyValuePair<Vector3, string> (position, obj.name + "  " + sprite.sprite.name + ColourName (sprite.color)));
			}
			GUIText text = obj.GetComponent<GUIText> ();
			if (text != null) {
				shown.Add (new KeyValuePair<Vector3, string> (position, obj.name + "  \"" + text.text.Replace ("\n", " ") + "\"" + ColourName (text.color)));
			}
		}
		StringBuilder screen = new StringBuilder ("--- screen ---\n");
		foreach (KeyValuePair<Vector3, string> item in shown.OrderByDescending (item => Math.Round (item.Key.y, 2)).ThenBy (item => Math.Round (item.Key.x, 2))) {
			screen.Append ("  ").Append (item.Value).Append ('\n');
		}
		return screen.ToString ();
	}

	private static bool InView (Vector3 position)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint (position);
		return screen.x >= 0 && screen.x <= UnityEngine.Screen.width && screen.y >= 0 && screen.y <= UnityEngine.Screen.height;
	}

	private static string ColourName (Color colour)
	{
		if (colour.Equals (Color.white)) {
			return string.Empty;
		}
		if (colour.Equals (Color.green)) {
			return "  green";
		}
		if (colour.Equals (Color.red)) {
			return "  red";
		}
		return string.Format (CultureInfo.InvariantCulture, "  colour {0:0.##},{1:0.##},{2:0.##},{3:0.##}", colour.r, colour.g, colour.b, colour.a);
	}
}
