using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The object that reads and writes the game's XML files: quests, saves, settings, top ten.</summary>
		public static GameObject DataObject()
		{
			var go = Build.Obj("XmlData");
			go.Add<XmlReader>();
			go.Add<XmlWriter>();
			go.Add<XmlDataManager>();
			return go;
		}
	}
}
