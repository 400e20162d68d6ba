// Stand-in for the Unity engine: the application, the screen and the saved preferences.
// Scenes are switched through the builders that the host registers with Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string sceneName)
		{
			if (Engine.HasScene(sceneName)) {
				Engine.pendingScene = sceneName;
			}
		}

		public static AsyncOperation LoadLevelAsync(string sceneName)
		{
			AsyncOperation loading = new AsyncOperation();
			if (Engine.HasScene(sceneName)) {
				Engine.pendingAsync = loading;
				Engine.pendingAsyncScene = sceneName;
			}
			return loading;
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}

		/// <summary>
		/// No renderer: writes a blank 1x1 PNG.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		}
	}

	public static class Screen
	{
		public static Resolution[] resolutions
		{
			get {
				return new Resolution[] {
					new Resolution { width = 1024, height = 576 },
					new Resolution { width = 1280, height = 720 },
					new Resolution { width = 1920, height = 1080 }
				};
			}
		}

		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		public static bool fullScreen { get; private set; }

		/// <summary>
		/// The mode is kept in the preferences, so the next start opens in the mode last set.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			PlayerPrefs.SetInt("Screenmanager Width", width);
			PlayerPrefs.SetInt("Screenmanager Height", height);
			PlayerPrefs.SetInt("Screenmanager Fullscreen", fullscreen ? 1 : 0);
		}

		/// <summary>
		/// A start: the mode last set, or 1280 x 720 windowed.
		/// </summary>
		internal static void Restore()
		{
			width = PlayerPrefs.GetInt("Screenmanager Width", 1280);
			height = PlayerPrefs.GetInt("Screenmanager Height", 720);
			fullScreen = PlayerPrefs.GetInt("Screenmanager Fullscreen", 0) == 1;
		}
	}

	/// <summary>
	/// Kept in playerprefs.txt in the working directory, one "key=value" a line, so options last
	/// between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FileName)) {
				foreach (string line in File.ReadAllLines(FileName)) {
					int split = line.IndexOf('=');
					if (split > 0) {
						values[line.Substring(0, split)] = line.Substring(split + 1);
					}
				}
			}
			return values;
		}

		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FileName, lines);
		}
	}
}
