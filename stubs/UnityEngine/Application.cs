// Stand-in for UnityEngine.Application (the Unity engine is not available here): paths, level
// loading through the engine stand-in, Quit ends the host, OpenURL prints the address.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string persistentPath;

		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static string persistentDataPath
		{
			get { return persistentPath ?? Path.Combine(Path.GetTempPath(), "game-save"); }
			set { persistentPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, true); }
		public static void Quit() { Engine.QuitRequested = true; Console.Out.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL " + url); }
	}
}
