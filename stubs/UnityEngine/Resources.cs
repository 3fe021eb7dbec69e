// Stand-in for UnityEngine.Resources and TextAsset (the Unity engine is not available here):
// assets registered by the host, else a file under Data/Resources read as a TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o = Engine.FindResource(path);
			if (o != null) return o;
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : new TextAsset { name = Path.GetFileName(full), text = File.ReadAllText(file) };
		}
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
