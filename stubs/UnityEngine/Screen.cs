// Stand-in for UnityEngine.Screen and QualitySettings (the Unity engine is not available here): a
// fixed list of display resolutions and the three quality levels of the project.
namespace UnityEngine
{
	public static class Screen
	{
		static readonly Resolution[] modes =
		{
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1280, height = 1024, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};

		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }
		public static Resolution currentResolution { get { return modes[modes.Length - 1]; } }

		internal static void Reset() { width = 1024; height = 768; }

		public static void SetResolution(int w, int h, bool full)
		{
			// Width and height change at once here, and the call is logged; in Unity the new size
			// takes effect after the current frame.
			width = w; height = h;
			Debug.Log("Screen.SetResolution " + w + "x" + h + (full ? " fullscreen" : " windowed"));
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static string[] names { get { return new[] { "Fastest", "Good", "Beautiful" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = System.Math.Max(0, System.Math.Min(index, names.Length - 1)); }
	}
}
