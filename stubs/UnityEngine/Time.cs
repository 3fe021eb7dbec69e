// Stand-in for UnityEngine.Time (the Unity engine is not available here): a fixed frame of 1/60 s
// real time, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		internal static float levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		internal static void BeginFrame()
		{
			realtimeSinceStartup += Engine.FrameTime;
			deltaTime = Engine.FrameTime * scale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			scale = 1f; time = 0; deltaTime = 0; realtimeSinceStartup = 0; levelLoadTime = 0;
		}
	}
}
