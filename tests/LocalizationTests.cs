// Job 12: the strings of every language, the launcher's language in the menus, and a language
// switch re-texting and resizing the menu scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LocalizationTests
{
	/// <summary>
	/// Reads Resources/Languages/&lt;code&gt;.txt under the data path and keeps only lines that
	/// contain '='. Each line is split at its first '=', so a value may contain further '=' signs.
	/// The two characters backslash and n in a value become a real newline, so values compare equal
	/// to the texts a TextMesh shows. ToDictionary throws on a repeated key, so a language file
	/// that names a key twice fails every test that reads it.
	/// </summary>
	static Dictionary<string, string> Strings(LanguageCode code)
	{
		return File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "Languages", code + ".txt"))
			.Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).Replace("\\n", "\n"));
	}

	static GameObject Named(string name) { return LevelTests.Named(name); }

	[Fact]
	public void EveryLanguageHasEveryStringTheGameNames()
	{
		// The main menu scene must be loaded first, or FindObjectsOfType below finds no GUI
		// objects or 3D texts whose ids it could collect.
		MenuTests.Menu();
		var ids = new HashSet<string> { "CAREERMM_STILL", "CONFIG_FAST", "CONFIG_GOOD", "CONFIG_BEST", "FREEMODE_HIGHSCORE_TODAY_TXT", "FREEMODE_HIGHSCORE_ALWAYS_TXT",
			"TEX_FREEMODE_HIGHSCORE_SEND_ERROR", "TEX_FREEMODE_HIGHSCORE_NONAME_ERROR", "TEX_FREEMODE_HIGHSCORE_BLACKLIST_ERROR", "TEX_HIGH_ALWAYS", "TEX_HIGH_YESTERDAY", "TEX_HIGH_TODAY" };
		// Adds 3 × 13 = 39 quest ids. ToString("00") pads the quest number, so level 2, quest 7
		// gives "QUEST_OFFICE02_MISSION_07_TXT".
		for (int level = 1; level <= 3; level++)
			for (int quest = 1; quest <= 13; quest++) ids.Add("QUEST_OFFICE0" + level + "_MISSION_" + quest.ToString("00") + "_TXT");
		// Only objects whose id type is normal add their id; objects of any other id type are
		// skipped.
		foreach (BaseGUIObject o in Object.FindObjectsOfType(typeof(BaseGUIObject)))
			if (o.idType == typeOfStringID.normal) ids.Add(o.localizationStringID);
		foreach (Localize3DText t in Object.FindObjectsOfType(typeof(Localize3DText))) ids.Add(t.stringID);
		var english = Strings(LanguageCode.EN).Keys;
		foreach (LanguageCode code in Enum.GetValues(typeof(LanguageCode)))
		{
			var keys = Strings(code).Keys;
			// Except leaves exactly the ids that a language lacks, so the message of a failure
			// lists the missing keys.
			Assert.Empty(ids.Except(keys));
			// Both key sets are sorted before comparing, so every language must hold exactly
			// English's keys, with none missing and none extra.
			Assert.Equal(english.OrderBy(k => k), keys.OrderBy(k => k));
		}
	}

	[Fact]
	public void LanguageChosenInTheLauncherIsTheMenusLanguage()
	{
		// None of these is English, so a menu left in the default language would fail the checks.
		var codes = new[] { LanguageCode.FR, LanguageCode.IT, LanguageCode.RU, LanguageCode.ES };
		// One host run repeats, for each code, loading the launcher, picking the language,
		// starting, waiting 3 frames and dumping the screen. All the dumps end up in one string,
		// so the loop below searches the whole output for each language.
		string output = World.RunHost(World.Fresh(), string.Concat(codes.Select(c => "load ConfigScreenWinMac\ngui " + c + "\ngui START\nframes 3\nscreen\n")));
		foreach (var code in codes)
		{
			var strings = Strings(code);
			Assert.Contains("Intro \"" + strings["MAIN_INTRO"] + "\"", output);
			Assert.Contains("MainMenu/MainMenu_button1 \"" + strings["MENU_PLAY"] + "\"", output);
			Assert.Contains("MainMenu/MainMenu_button6 \"" + strings["MENU_QUIT"] + "\"", output);
		}
	}

	[Fact]
	public void SwitchingLanguageRetextsTheSceneAndSizesItsTexts()
	{
		// Language is static state shared with the other tests, so the finally block puts it back
		// to English even when an assertion fails.
		try
		{
			var s = World.Start(new StringWriter());
			Language.SwitchLanguage(LanguageCode.DE);
			s.Execute("load MainMenuTest");
			// German shrinks this button's text to 0.06 × 0.72 / 1.2 = 0.036, compared to 4
			// decimal places, while Options_button4 keeps the full 0.06.
			Assert.Equal(0.06f * 0.72f / 1.2f, Named("Options_button8").GetComponent<TextMesh>().characterSize, 4);
			Assert.Equal(0.06f, Named("Options_button4").GetComponent<TextMesh>().characterSize, 4);

			// A switch by string code on a loaded scene re-texts it after one frame, with no
			// reload.
			Language.SwitchLanguage("RU");
			s.Execute("frames 1");
			var ru = Strings(LanguageCode.RU);
			Assert.Equal(ru["MAIN_INTRO"], Named("Intro").GetComponent<TextMesh>().text);
			Assert.Equal(ru["MENU_OPTIONS"], Named("MainMenu_button2").GetComponent<TextMesh>().text);
			// The Russian intro moves its icon to x = -0.145; after switching back to English the
			// icon returns to -0.191.
			Assert.Equal(-0.145f, Named("IntroIcon").transform.localPosition.x, 4);

			s.Execute("load MainMenuTest");
			var description = Named("InfoBox_menuplane3").GetComponent<TextMesh>();
			Assert.Equal(ru["QUEST_OFFICE01_MISSION_01_TXT"], description.text);
			Assert.Equal(0.05f, description.characterSize, 4);
			Language.SwitchLanguage(LanguageCode.EN);
			s.Execute("load MainMenuTest");
			Assert.Equal(0.06f, Named("InfoBox_menuplane3").GetComponent<TextMesh>().characterSize, 4);
			Assert.Equal(-0.191f, Named("IntroIcon").transform.localPosition.x, 4);
		}
		finally { Language.SwitchLanguage(LanguageCode.EN); }
	}
}
