// Stand-in for the Unity engine's services (Time, Input, Screen, Application, Debug,
// ScreenCapture, Resources): only the members the game's scripts call. There is no screen,
// browser or sound device here: what would go there is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Keys held down, set by the host.</summary>
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return Keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;
	}

	public enum SystemLanguage { English, Japanese, Unknown }

	public static class Application
	{
		/// <summary>The save folder: the setting SAVE_DIR, else a folder under the user's home.</summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-save");

		public static int targetFrameRate;

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
	}

	public static class ScreenCapture
	{
		static readonly byte[] BLANK_PNG = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		/// <summary>There is no renderer: a blank PNG is written under the save folder.</summary>
		public static void CaptureScreenshot(string fileName)
		{
			string path = Path.Combine(Application.persistentDataPath, fileName);
			File.WriteAllBytes(path, BLANK_PNG);
			Console.WriteLine("[screenshot] " + path);
		}
	}

	/// <summary>Reads Resources/ beside the program: a sprite sheet is a folder of PNGs, a sound a WAV.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			if (!sCache.TryGetValue(path, out Object loaded))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root, path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				if (file != null && file.EndsWith(".wav")) loaded = new AudioClip { name = Path.GetFileName(path) };
				else if (file != null) loaded = new Sprite { name = Path.GetFileName(path) };
				sCache[path] = loaded;
			}
			return loaded;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f))).OfType<T>().ToArray();
		}
	}
}
