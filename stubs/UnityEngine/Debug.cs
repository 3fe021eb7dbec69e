// Stand-in for UnityEngine.Debug (the Unity engine is not available here): prints to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Every line logged, for the host and the tests.</summary>
		public static event Action<string> Logged;

		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			Console.Out.WriteLine(line);
			Logged?.Invoke(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}
}
