/*
 * Holds localization configuration as a ScriptableObject asset and turns a language code string
 * into a LanguageCode value by matching it against the enum's names.
 */
using UnityEngine;

/// <summary>
/// Localization setting is a prototype of data where the game's
/// source language data can be obtained from. 
/// </summary>

[System.Serializable]
public class LocalizationSettings : ScriptableObject
{
	/// <summary>
	/// The list of sheets that can be obtained from spreadsheet.google.com.
	/// NOTE: It is highly recommended to limit the number of sheets, ideally to 1.
	/// </summary>
	public string[] sheetTitles;
	public bool useSystemLanguagePerDefault = true;
	public string defaultLangCode = "EN";
	
	/// <summary>
	/// Gets the language enum.
	/// NOTE: If the language code is invalid then an error is logged and EN is chosen per default. 
	/// </summary>
	/// <returns>
	/// The language enum. Example input parameter: EN.
	/// </returns>
	/// <param name='langCode'>
	/// Language code.
	/// </param>
	public static LanguageCode GetLanguageEnum (string langCode)
	{
		// The upper-casing makes the match case-insensitive, so "en" and "En" both find EN; a null
		// langCode throws here.
		langCode = langCode.ToUpper();
		// Scans every LanguageCode value and compares its name with the code.
		foreach(LanguageCode language in System.Enum.GetValues(typeof(LanguageCode)))
		{
			if(language.ToString() == langCode)
			{
				return language;
			}
		}
		
		// When no name matches, for example "XX", the error is logged and EN is returned instead
		// of throwing.
		Debug.LogError("ERORR: There is no language: ["+langCode+"]");
		return LanguageCode.EN;
	}
}
