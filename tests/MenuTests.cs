// Jobs 2, 4, 5, 6, 11: the OnGUI launcher and the main menu's menus, typed as a player would, and
// the rules of stars and locks the menus read from the saves.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
	/// <summary>A save folder whose first quests of level 1 hold a result.</summary>
	internal static string Saved(int quests, int hit, int shots, float time)
	{
		// World.Fresh makes an empty save folder. Then the first `quests` quests of level index 0
		// get the same hits, shots and time. Quest indexes are 0-based, so Saved(4, …) fills
		// quests 0 to 3. WriteSaveDataToXml(0) writes the level to the folder, so a session
		// started later on this folder reads the result back.
		string dir = World.Fresh();
		var data = Host.Scenes.DataObject().GetComponent<XmlDataManager>();
		for (int q = 0; q < quests; q++)
		{
			var save = data.GetPlayerSaveDataForQuestInLevel(q, 0);
			save.ShotsHit = hit; save.ShotsAmount = shots; save.TimeItTook = time;
		}
		data.WriteSaveDataToXml(0);
		return dir;
	}

	/// <summary>The main menu in English on a save folder.</summary>
	internal static Host.Session Menu(string dir = null)
	{
		// The language is set before the session starts, so the scene loads with English texts,
		// and the assertions in this class depend on them.
		Language.SwitchLanguage(LanguageCode.EN);
		var s = World.Start(new StringWriter(), dir);
		s.Execute("load MainMenuTest");
		return s;
	}

	/// <summary>Clicks the buttons one after the other, each time waiting for the menus to change.</summary>
	internal static string Go(Host.Session s, params string[] buttons)
	{
		// After each click it waits one second, so the menu transition finishes before the next
		// click. Only the screen after the last button is returned.
		foreach (var b in buttons) { s.Execute("click " + b); s.Execute("wait 1"); }
		return Engine.Screen();
	}

	/// <summary>
	/// Regex.Escape makes brackets such as "[LockIcon]" match literally. Matches are counted
	/// without overlap.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }
	static string Line(string screen, string start) { return screen.Split('\n').First(l => l.StartsWith(start)); }
	/// <summary>
	/// Returns the screen lines that follow the line naming [quest], up to the next
	/// QuestMenu_button line. These are the lines of that quest's grid entry. A quest that is not
	/// on the screen gives an empty string.
	/// </summary>
	static string After(string screen, string quest) { return string.Join("\n", screen.Split('\n').SkipWhile(l => !l.Contains("[" + quest + "]")).Skip(1).TakeWhile(l => !l.Contains("QuestMenu_button"))); }

	[Fact]
	public void WinMacLauncherKeepsSizeAndLanguageAndStartsTheMenu()
	{
		string dir = World.Fresh();
		// This choice of language, window mode, quality and size must reach both the engine call
		// and the PlayerPrefs file written to the folder.
		string first = World.RunHost(dir, "load ConfigScreenWinMac\ngui DE\ngui Windowed\ngui Good\ngui 1280x720\ngui START\nframes 3\nscreen\n");
		Assert.Contains("Screen.SetResolution 1280x720", first);
		Assert.Contains("MainMenu/MainMenu_button2 \"Optionen\"", first);
		string prefs = File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
		Assert.Contains("ScreenWidth\t1280", prefs);
		Assert.Contains("ScreenHeight\t720", prefs);
		Assert.Contains("LanguageCode\tDE", prefs);
		// The launcher's "Good" quality is stored as level 1.
		Assert.Contains("QualityLevel\t1", prefs);
		// A second run on the same folder gives no gui commands, yet the launcher screen is
		// German, so the saved LanguageCode is read back at start.
		string again = World.RunHost(dir, "load ConfigScreenWinMac\nscreen\n");
		Assert.Contains("Intro \"Wirf Papierbälle", again);
	}

	[Fact]
	public void ButtonsMoveBetweenMenusAndQuitEndsTheGame()
	{
		var s = Menu();
		string options = Go(s, "MainMenu_button2");
		Assert.Contains("Options/Options_button14 \"Erase stats\"", options);
		Assert.DoesNotContain("MainMenu_button", options);
		// Options_button15 leads back to the main menu, where MainMenu_button1 opens the
		// story-or-free menu.
		string mode = Go(s, "Options_button15", "MainMenu_button1");
		Assert.Contains("StoryOrFreeMenu_button2 \"Story mode\"", mode);
		Assert.DoesNotContain("Options_", mode);
		// The sign clip runs forward (speed 1) when the menu opens. Going back with
		// StoryOrFreeMenu_button4 sets the speed to -1, so the clip plays in reverse.
		var sign = LevelTests.Named("StoryOrFreeMenu_menuplane1").animation["SignInitial"];
		Assert.Equal(1f, sign.speed);
		s.Execute("hover StoryOrFreeMenu_button2");
		Assert.True(LevelTests.Named("StoryOrFreeMenu_button2").animation["PopUp"].enabled);
		Assert.True(LevelTests.Named("StoryOrFreeMenu_menuplane0").animation["PopUpShadow"].enabled);
		s.Execute("leave");
		Go(s, "StoryOrFreeMenu_button4");
		Assert.Equal(-1f, sign.speed);
		// Every log line is caught from here on, so exceptions thrown inside engine callbacks can
		// be found afterwards.
		var logged = new System.Collections.Generic.List<string>();
		System.Action<string> log = logged.Add;
		Debug.Logged += log;
		try
		{
			Object.Destroy(LevelTests.Named("MainMenu_button3").animation); // a button without clips
			s.Execute("hover MainMenu_button3");
			s.Execute("leave");
			// With the transit level set, the reload opens the menu scene with the sign's menu
			// already active. Going back and forward from there must still throw nothing and must
			// leave the sign's speed at 1.
			SingletonBootstrap.GetSingletonTransit().SetTransitLevel(MenuSetType.StoryOrFreeMenu);
			s.Execute("load MainMenuTest"); // the sign's menu is active from the start
			Go(s, "StoryOrFreeMenu_button4", "MainMenu_button1");
		}
		finally { Debug.Logged -= log; }
		Assert.DoesNotContain(logged, l => l.StartsWith("Exception"));
		Assert.Equal(1f, LevelTests.Named("StoryOrFreeMenu_menuplane1").animation["SignInitial"].speed);
		Go(s, "StoryOrFreeMenu_button4");
		// Quit starts the outro. One second in, the session is still running; after three more
		// seconds it has ended.
		s.Execute("click MainMenu_button6");
		s.Execute("wait 1");
		Assert.True(LevelTests.Named("Outro").animation.isPlaying);
		Assert.False(s.Ended);
		s.Execute("wait 3");
		Assert.True(s.Ended);
	}

	[Fact]
	public void QuestGridShowsLocksStarsFromTheSaveAndChoosingLoadsTheQuest()
	{
		// On an empty save, quest 1 shows 3 empty stars and the grid holds 11 lock icons.
		string fresh = Go(Menu(), "MainMenu_button1", "StoryOrFreeMenu_button2", "LevelMenu_button2");
		Assert.Equal(3, Count(After(fresh, "Quest01"), "[NoRewardStar]"));
		Assert.Equal(11, Count(fresh, "[LockIcon]"));

		// One quest, 3 hits of 4 shots in 40 seconds, is worth 2 stars, so level 1 shows "2 / 36"
		// and levels 2 and 3 keep their locks.
		var s = Menu(Saved(1, 3, 4, 40));
		string levels = Go(s, "MainMenu_button1", "StoryOrFreeMenu_button2");
		Assert.Contains("LevelMenu/Level1/LevelMenu_menuplane3 \"2 / 36\"", levels);
		Assert.Contains("LevelMenu/Level2/LockIcon(Clone)", levels);
		Assert.Contains("LevelMenu/Level3/LockIcon(Clone)", levels);
		string grid = Go(s, "LevelMenu_button2");
		Assert.Equal(2, Count(After(grid, "Quest01"), "[RewardStar]"));
		Assert.Equal(3, Count(After(grid, "Quest02"), "[NoRewardStar]"));
		// Winning quest 1 unlocks quest 2, which takes the grid from 11 locks down to 10.
		Assert.Equal(10, Count(grid, "[LockIcon]"));
		// QuestMenu_button5 picks the second quest and InfoBox_button22 plays it, which loads
		// scene Level1_Quest2.
		Go(s, "QuestMenu_button5", "InfoBox_button22");
		Assert.Equal("Level1_Quest2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelOpensWithEnoughStarsAndShowsItsName()
	{
		// Twelve quests, each with 20 of 20 hits in 1 second, are worth 3 stars each, so level 1
		// shows 36 / 36. Level 2 loses its lock, and level 3 still wants 22 more stars.
		var s = Menu(Saved(12, 20, 20, 1));
		string levels = Go(s, "MainMenu_button1", "StoryOrFreeMenu_button2");
		Assert.Contains("LevelMenu/Level1/LevelMenu_menuplane3 \"36 / 36\"", levels);
		Assert.DoesNotContain("Level2/LockIcon", levels);
		Assert.Contains("LevelMenu/Level3/LevelMenu_menuplane7 \"Still 22 stars needed\"", levels);
		// Level 2 has no saved results, so its grid again shows 11 locks.
		string grid = Go(s, "LevelMenu_button4");
		Assert.Contains("QuestMenu/QuestMenu_menuplane2 [Level2]", grid);
		Assert.Equal(11, Count(grid, "[LockIcon]"));
	}

	[Fact]
	public void InfoBoxShowsTheChosenQuestsGoalsDescriptionResultAndStars()
	{
		// 20 hits of 25 shots gives an aim of 80%, the result shown next to quest 1's 50% goal, so
		// that star is full. The 40-second time shows as 00:40 against the 00:30 goal, so the time
		// star stays empty.
		var s = Menu(Saved(4, 20, 25, 40));
		Go(s, "MainMenu_button1", "StoryOrFreeMenu_button2", "LevelMenu_button2", "QuestMenu_button4");
		// The half second lets the info box appear before the screen is dumped.
		s.Execute("wait 0.5");
		string box = Engine.Screen();
		Assert.Contains("InfoBox/InfoBox_menuplane3 \"" + Language.Get("QUEST_OFFICE01_MISSION_01_TXT") + "\"", box);
		foreach (var shown in new[] { "button5 \"Reach 3 Points to win\"", "menuplane7 \"3\"", "menuplane8 \"20\"", "menuplane9 [StarFull]", "menuplane11 \"00:30\"", "menuplane12 \"00:40\"",
			"menuplane13 [StarEmpty]", "menuplane15 \"50%\"", "menuplane16 \"80%\"", "menuplane17 [StarFull]", "menuplane19 \"-\"", "menuplane20 [RuleOff]" })
			Assert.Contains("InfoBox/InfoBox_" + shown, box);
		// Quest 1 has no in-a-row rule. Quest 4, opened with QuestMenu_button7 after
		// InfoBox_button23 closes the box, has one, so its rule shows RuleOn.
		Assert.DoesNotContain("\"In a row\"", box);
		box = Go(s, "InfoBox_button23", "QuestMenu_button7");
		Assert.Contains("InfoBox/InfoBox_menuplane20 [RuleOn]", box);
		Assert.Contains("\"In a row\"", box);
		Assert.Contains(Language.Get("QUEST_OFFICE01_MISSION_04_TXT"), box);
		// QuestMenu_button6 opens quest 3, whose aim goal is 60%.
		box = Go(s, "InfoBox_button23", "QuestMenu_button6");
		Assert.Contains("InfoBox/InfoBox_menuplane15 \"60%\"", box);
		Assert.Contains("InfoBox/InfoBox_button22 \"Play\"", box);
		s.Execute("click InfoBox_button22");
		s.Execute("wait 2");
		Assert.Contains("HUD/HUD_menuplane5 [TimeFill]", Engine.Screen());
	}

	[Fact]
	public void OptionsAreSavedAndInForceAfterARestart()
	{
		string dir = World.Fresh();
		// The three options clicks toggle controls, music and sound. The clicks must end up in
		// User_Settings.xml in the save folder.
		World.RunHost(dir, "load MainMenuTest\nclick MainMenu_button2\nwait 1\nclick Options_button4\nwait 0.5\nclick Options_button10\nwait 0.5\nclick Options_button12\nwait 0.5\n");
		var settings = File.ReadAllText(Path.Combine(dir, "User_Settings.xml"));
		Assert.Contains("<Controls>PowerbyFreeMovement</Controls>", settings);
		Assert.Contains("<Music>False</Music>", settings);
		Assert.Contains("<Sound>False</Sound>", settings);
		// A fresh run on the same folder shows the saved check states and plays no music, so the
		// settings are applied at start and not only displayed.
		string again = World.RunHost(dir, "load MainMenuTest\nclick MainMenu_button2\nwait 1\nscreen\n");
		Assert.Contains("Options/Options_menuplane5 [CheckOn]", again);
		Assert.Contains("Options/Options_menuplane11 [CheckOff]", again);
		Assert.Contains("Options/Options_menuplane13 [CheckOff]", again);
		Assert.DoesNotContain("sound Music", again);
	}

	[Fact]
	public void ErasingStatsAsksFirstThenClearsStarsAndLocks()
	{
		var s = Menu(Saved(12, 20, 20, 1));
		Assert.Contains("\"Really erase all stats?\"", Go(s, "MainMenu_button2", "Options_button14"));
		// The cancel button keeps the save: quest index 5 still holds 20 hits.
		Go(s, "OptionsReallyDeleteSave_button3");
		Assert.Equal(20, Object.FindObjectOfType<XmlDataManager>().GetPlayerSaveDataForQuestInLevel(5, 0).ShotsHit);
		// Confirming with OptionsReallyDeleteSave_button2 erases everything. The grid then shows
		// an empty save: 11 locks and no stars.
		Assert.Contains("\"All stats erased.\"", Go(s, "Options_button14", "OptionsReallyDeleteSave_button2"));
		string grid = Go(s, "ModalBoxSuccess_button2", "Options_button15", "MainMenu_button1", "StoryOrFreeMenu_button2", "LevelMenu_button2");
		Assert.Equal(11, Count(grid, "[LockIcon]"));
		Assert.Equal(0, Count(grid, "[RewardStar]"));
	}

	// ---------- rules of stars and locks ----------

	static BaseHelperObject Helper(string dir)
	{
		// The data path must point at the folder before the data object is created, so the save is
		// read from there. The bootstrap object must exist before the helper is added.
		Application.persistentDataPath = dir;
		Host.Scenes.DataObject();
		new GameObject("Boot").AddComponent<SingletonBootstrap>();
		return new GameObject("Helper").AddComponent<BaseHelperObject>();
	}

	/// <summary>
	/// With quest 1's goals from the info box test (3 points, 00:30, 50%): 3 of 6 in 30 seconds
	/// meets all three goals. 31 seconds misses time, and 3 of 7 (about 43%) misses aim, so each of
	/// these gives 2. Two hits give 0 even at 100% aim. Only one quest is saved, so the level total
	/// equals the quest's stars.
	/// </summary>
	[Theory]
	[InlineData(3, 6, 30, 3)]
	[InlineData(3, 6, 31, 2)]
	[InlineData(3, 7, 10, 2)]
	[InlineData(2, 2, 10, 0)]
	public void StarsAreScoreThenTimeAndAimFromTheSave(int hit, int shots, float time, int stars)
	{
		var helper = Helper(Saved(1, hit, shots, time));
		helper.LoadQuestAndPlayerDataForSpecificQuest(0, 0);
		Assert.Equal(stars, helper.GetNumberOfPointsReachedBySave(0, 0));
		Assert.Equal(stars, helper.GetPointsReachedInWholeLevel(0));
	}

	[Fact]
	public void QuestIsLockedUntilThePreviousIsWon()
	{
		// 2 of 2 in 10 seconds earns nothing, so quest 2 stays locked. 3 of 20 in 99 seconds
		// misses time and aim but reaches the score, and that is enough to unlock quest 2.
		var helper = Helper(Saved(1, 2, 2, 10));
		helper.LoadQuestAndPlayerDataForSpecificQuest(0, 0);
		Assert.False(helper.GetIsQuestInLevelLocked(0, 0));
		Assert.True(helper.GetIsQuestInLevelLocked(1, 0));
		helper = Helper(Saved(1, 3, 20, 99));
		helper.LoadQuestAndPlayerDataForSpecificQuest(0, 0);
		Assert.False(helper.GetIsQuestInLevelLocked(1, 0));
		Assert.True(helper.GetIsQuestInLevelLocked(2, 0));
	}

	[Fact]
	public void LevelIsLockedUntilEnoughStars()
	{
		// Eight quests at 3 stars each make 24 stars. Level index 1 opens at 24 stars, while level
		// index 2 stays locked even at 25.
		var helper = Helper(Saved(8, 20, 20, 1));
		helper.LoadQuestAndPlayerDataForSpecificQuest(0, 0);
		Assert.Equal(24, helper.GetPointsFromAllLevels());
		Assert.False(helper.GetIsLevelLocked(1, 24));
		Assert.True(helper.GetIsLevelLocked(2, 25));
	}
}
