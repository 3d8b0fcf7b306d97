using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, starts the menu or the scene named on the command line,
/// feeds typed commands to the engine stand-in, one a line, and prints what the screen shows
/// whenever it changes.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "menu");
		Engine.Frame();
		Show();
		for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null;) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "tap" && words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float z)) Engine.Tap(x, z);
			else if (words[0] == "click" && words.Length > 1) Engine.Click(line.Trim().Substring(6).Trim());
			else if (words[0] == "key" && words.Length == 2) Engine.Key(words[1]);
			// Each frame of a wait shows what changed on the screen in that frame.
			else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out float seconds)) Engine.Run(seconds, Show);
			else { Console.WriteLine("commands: tap X Z | click TEXT | key NAME | wait SECONDS"); continue; }
			Show();
		}
	}

	static bool Number(string text, out float number) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

	static string shown;

	static void Show() {
		if (Engine.ScreenText == shown) return;
		shown = Engine.ScreenText;
		Console.WriteLine("[gui] " + (shown.Length > 0 ? shown : "(nothing)"));
	}
}
