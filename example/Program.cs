using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, starts the menu or the scene named on the command line,
/// feeds typed commands to the engine stand-in, one a line, and prints what the screen shows.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "menu");
		Engine.Frame();
		string shown = null;
		Show(ref shown);
		for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null;) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "tap" && words.Length == 3) Engine.Tap(Number(words[1]), Number(words[2]));
			else if (words[0] == "click" && words.Length > 1) Engine.Click(line.Trim().Substring(6).Trim());
			else if (words[0] == "key" && words.Length == 2) Engine.Key(words[1]);
			else if (words[0] == "wait" && words.Length == 2) Engine.Run(Number(words[1]));
			else { Console.WriteLine("commands: tap X Z | click TEXT | key NAME | wait SECONDS"); continue; }
			Show(ref shown);
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Show(ref string shown) {
		if (Engine.ScreenText == shown) return;
		shown = Engine.ScreenText;
		Console.WriteLine("[gui] " + (shown.Length > 0 ? shown : "(nothing)"));
	}
}
