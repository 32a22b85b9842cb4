using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The engine stand-in is shared state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game through the start, over its own progress file, and plays it with
/// the start's commands; what the stand-ins print is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter ();
	private readonly string progress = Path.Combine (Path.GetTempPath (), "progress-" + Guid.NewGuid () + ".txt");

	protected GameTest ()
	{
		Console.SetOut (output);
		Environment.SetEnvironmentVariable ("ADS_RESULT", null);
		FB.LogOut ();
		Runner.NewGame (progress);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (progress);
	}

	protected void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Runner.Command (command);
		}
	}

	/// <summary>
	/// What the stand-ins printed since the last call.
	/// </summary>
	protected string Output ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	protected string Screen { get { return Runner.Screen (); } }
	protected GameDatas Datas { get { return GameObject.Find ("GameControl").GetComponent<GameDatas> (); } }
	protected LayerPlayBehaviour Play { get { return GameObject.Find ("Layer_Play").GetComponent<LayerPlayBehaviour> (); } }

	/// <summary>
	/// The game started again over the same progress, as after closing it.
	/// </summary>
	protected void Restart ()
	{
		Datas.saveDatas ();
		Runner.NewGame (progress);
	}

	/// <summary>
	/// Past the welcome message, into a new puzzle.
	/// </summary>
	protected void StartPuzzle ()
	{
		Do ("tap Message_BTN_Ok", "tap Menu_BTN_Play");
	}

	/// <summary>
	/// The letters of the entry on the board, in box order, without its gaps.
	/// </summary>
	protected string Answer ()
	{
		string[] rows = Datas.POOL_Questions [Datas.getCurrentQuestion ()].Split (';');
		return (rows [0] + rows [1] + rows [2]).Replace (" ", "").ToLowerInvariant ();
	}

	/// <summary>
	/// The letters the screen shows: letter by object number, for Play_Tile or Play_Box.
	/// </summary>
	protected Dictionary<int, string> Letters (string prefix)
	{
		Dictionary<int, string> letters = new Dictionary<int, string> ();
		foreach (Match match in Regex.Matches (Screen, prefix + @"(\d+)_Text  letter_(\w+)(  \w+)?\n")) {
			letters [int.Parse (match.Groups [1].Value)] = match.Groups [2].Value + match.Groups [3].Value;
		}
		return letters;
	}

	/// <summary>
	/// Taps, for each letter, a shown tile that holds it.
	/// </summary>
	protected void Spell (string letters)
	{
		foreach (char letter in letters) {
			int tile = Letters ("Play_Tile").First (pair => pair.Value == letter.ToString ()).Key;
			Do ("tap Play_Tile" + tile);
		}
	}

	/// <summary>
	/// Marks every entry but the ones given as solved without help, as a player who got there.
	/// </summary>
	protected void SolveAllBut (params int[] left)
	{
		for (int i = 0; i < Datas.POOL_Questions.Length; i++) {
			Datas.setQuestionStatus (i, left.Contains (i) ? 0 : 1);
		}
		Restart ();
	}
}
