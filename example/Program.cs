using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene and reads a player's commands, one a line, printing the screen after
/// each. It ends at the end of input, at quit, or when the game quits.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		string progress = Environment.GetEnvironmentVariable ("PROGRESS_FILE");
		Runner.NewGame (string.IsNullOrEmpty (progress) ? "progress.txt" : progress);
		Console.WriteLine (Runner.Screen ());
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "quit") {
				break;
			}
			Console.WriteLine ("> " + line);
			try {
				Runner.Command (line);
			} catch (Exception exception) {
				Console.WriteLine ("error: " + exception);
			}
			Console.WriteLine (Runner.Screen ());
		}
		if (Engine.quitRequested) {
			Console.WriteLine ("the game quit");
		}
	}
}
