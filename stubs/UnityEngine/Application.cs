// Stand-in for UnityEngine.Application: an Android player whose data lives under GAME_DATA_DIR.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Platform is fixed at Android and language at English whatever the machine; OpenURL only logs
	/// the URL.
	/// </summary>
	public static class Application
	{
		// GAME_DATA_DIR when set, else a folder in the user's temp folder.
		internal static string DataDir
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(s)) s = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(s);
				return s;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				string s = Path.Combine(DataDir, "persistent");
				Directory.CreateDirectory(s);
				return s;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name) { Scene.RequestLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Scene.RequestLevel(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Scene.RequestLevel(name, true); }

		public static void Quit() { Scene._bQuit = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
