// Stand-in for the Unity engine: time, random numbers, saved settings, input, screen, application and GUI.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.time;
	}

	public static class Random {
		internal static System.Random source = new System.Random();
		/// <summary>The int overload: max is excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
	}

	/// <summary>Kept in memory for the run; a missing key reads 0.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static float GetFloat(string key) => floats.TryGetValue(key, out float v) ? v : 0;
		public static void SetFloat(string key, float value) => floats[key] = value;
	}

	public static class Input {
		public static bool GetKeyUp(string name) => Engine.keys.Contains(name);
	}

	public static class Screen {
		public static int width => 800;
		public static int height => 600;
	}

	public static class Application {
		public static int targetFrameRate;
		public static void LoadLevel(int index) => Engine.RequestLevel(index);
		public static void LoadLevel(string name) => Engine.RequestLevel(name);
		public static void OpenURL(string url) => Engine.Print("[url] " + url);
		public static void Quit() {
			Engine.Print("[quit]");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Each control adds its text to the frame's screen; a button shows as [text].</summary>
	public static class GUI {
		static GUISkin current;
		static readonly GUISkin defaultSkin = new GUISkin();
		public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }
		public static void Box(Rect position, string text) => Engine.Show(text);
		public static void Label(Rect position, string text) => Engine.Show(text);
		public static bool Button(Rect position, string text) => Engine.Button(text);
		public static bool Button(Rect position, Texture2D image) => Engine.Button(image ? image.name : "");
	}
}
