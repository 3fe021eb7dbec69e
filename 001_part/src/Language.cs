using UnityEngine;
using System.Collections.Generic;

/*
 * Language
 * Holds the strings of the current language, read from the text file Resources/Languages/<CODE>:
 * one "ID=text" per line, a "\n" inside a text becomes a new line. The first language is the one
 * saved in PlayerPrefs "LanguageCode", else the default of the LocalizationSettings.
 */
public static class Language
{
	private static LanguageCode currentLanguage;
	private static Dictionary<string, string> strings = new Dictionary<string, string>();

	static Language()
	{
		LocalizationSettings settings = Resources.Load("Languages/LocalizationSettings") as LocalizationSettings;
		if (settings == null)
			settings = ScriptableObject.CreateInstance<LocalizationSettings>();
		LoadLanguage(LocalizationSettings.GetLanguageEnum(PlayerPrefs.GetString("LanguageCode", settings.defaultLangCode)));
	}

	private static void LoadLanguage(LanguageCode code)
	{
		currentLanguage = code;
		strings.Clear();
		TextAsset file = Resources.Load("Languages/" + code) as TextAsset;
		if (file == null)
			return;
		foreach (string line in file.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			int split = line.IndexOf('=');
			if (split > 0)
				strings[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
		}
	}

	//Returns the text of the ID in the current language, or the ID itself if it has none.
	public static string Get(string id)
	{
		string text;
		return strings.TryGetValue(id, out text) ? text : id;
	}

	public static LanguageCode CurrentLanguage()
	{
		return currentLanguage;
	}

	public static string[] GetLanguages()
	{
		return System.Enum.GetNames(typeof(LanguageCode));
	}

	public static void SwitchLanguage(string code)
	{
		SwitchLanguage(LocalizationSettings.GetLanguageEnum(code));
	}

	//Loads the language, then re-texts every live LocalizedAsset and Localize3DText.
	public static void SwitchLanguage(LanguageCode code)
	{
		LoadLanguage(code);
		foreach (LocalizedAsset asset in Object.FindObjectsOfType(typeof(LocalizedAsset)))
			asset.LocalizeAsset();
		foreach (Localize3DText text in Object.FindObjectsOfType(typeof(Localize3DText)))
			text.gameObject.SendMessage("ChangedLanguage", code, SendMessageOptions.DontRequireReceiver);
	}
}
