// Job 3: boot and data - SingletonBootstrap and the XML data object.
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class BootTests
{
	static XmlDataManager Data() { return Host.Scenes.DataObject().GetComponent<XmlDataManager>(); }

	[Fact]
	public void BootstrapTakesLevelAndQuestFromTheSceneName()
	{
		World.Fresh();
		// The scene name gives zero-based indexes: "Level2_Quest5" is read as level 2 − 1 = 1 and
		// quest 5 − 1 = 4, because the bootstrap was built with both values at -1.
		Engine.RegisterScene("Level2_Quest5", _ => Build().level = -1);
		Engine.LoadScene("Level2_Quest5");
		Assert.Equal(1, SingletonBootstrap.GetSingletonTransit().GetLevel());
		Assert.Equal(4, SingletonBootstrap.GetSingletonTransit().GetQuest());
	}

	[Fact]
	public void BootstrapKeepsItsFirstTransitAndSetLevelWins()
	{
		World.Fresh();
		// The menu's bootstrap sets level 2 and quest 3 itself; when Level1_Quest1 then loads with
		// its own bootstrap, the first transit is kept with those values and only one
		// SingletonBootstrap is left.
		Engine.RegisterScene("Menu", _ => { var b = Build(); b.level = 2; b.quest = 3; });
		Engine.RegisterScene("Level1_Quest1", _ => Build().level = -1);
		Engine.LoadScene("Menu");
		var transit = SingletonBootstrap.GetSingletonTransit();
		Engine.LoadScene("Level1_Quest1");
		// Running a frame lets the second bootstrap act, and any destroy it causes take effect,
		// before the objects are counted.
		Engine.Frame();
		Assert.Same(transit, SingletonBootstrap.GetSingletonTransit());
		Assert.Equal(2, transit.GetLevel());
		Assert.Equal(3, transit.GetQuest());
		Assert.Single(Object.FindObjectsOfType(typeof(SingletonBootstrap)));
	}

	static SingletonBootstrap Build()
	{
		var b = new GameObject("Bootstrap").AddComponent<SingletonBootstrap>();
		b.quest = -1;
		return b;
	}

	[Fact]
	public void DataManagerWritesDefaultsEncryptedAndReadsThemBack()
	{
		string dir = World.Fresh();
		var data = Data();
		// The defaults are 13 quests in the first level's list, 12 save entries in the third
		// level's player data and ten free game highscores.
		Assert.Equal(13, data.questLists[0].Count);
		Assert.Equal(12, data.playerDataList[2].Count);
		Assert.Equal(10, data.freeGameHighscores.Count);
		Assert.NotNull(data.GetUserSettings());
		// Each file's root holds a single text node instead of readable child elements.
		foreach (var file in new[] { "Player_Data_Level_1.xml", "Player_Data_Level_3.xml", "User_Settings.xml", "Player_Misc_Data.xml" })
		{
			var doc = new XmlDocument();
			doc.Load(Path.Combine(dir, file));
			Assert.Equal(1, doc.DocumentElement.ChildNodes.Count);
			Assert.Equal(XmlNodeType.Text, doc.DocumentElement.FirstChild.NodeType);
		}
		var helper = new GameObject("Helper").AddComponent<BaseHelperObject>();
		SingletonTestTransit(0, 2);
		helper.GetPlayerSaveData();
		// 41.6 is read back below as 41, so the time is stored without its fraction, not rounded
		// to 42.
		helper.SaveUserData(7, 10, 7, 3, 41.6f);

		// Engine.Reset drops the loaded data object; the save directory is set again before Data()
		// so the new manager reads the files just written.
		Engine.Reset();
		Application.persistentDataPath = dir;
		var again = Data();
		// The arguments are quest then level: quest 2 of level 0, as set in the transit above.
		var saved = again.GetPlayerSaveDataForQuestInLevel(2, 0);
		Assert.Equal(7, saved.Highscore);
		Assert.Equal(10, saved.ShotsAmount);
		Assert.Equal(41f, saved.TimeItTook);
		Assert.Equal(data.GetUserSettings().ControlScheme, again.GetUserSettings().ControlScheme);
		Assert.Equal(data.questLists[1][3].MainConditionScore, again.questLists[1][3].MainConditionScore);
	}

	static void SingletonTestTransit(int level, int quest)
	{
		var transit = new GameObject("Transit").AddComponent<SingletonTransit>();
		transit.SetLevel(level);
		transit.SetQuest(quest);
		// Setting the bootstrap's static transit lets the helper read level and quest without
		// loading a level scene.
		SingletonBootstrap.singletonTransit = transit;
	}

	[Fact]
	public void MissingSaveFileIsWrittenCleanAndSettingsKeepAnotherScheme()
	{
		string dir = World.Fresh();
		var data = Data();
		var helper = new GameObject("Helper").AddComponent<BaseHelperObject>();
		SingletonTestTransit(1, 0);
		helper.GetPlayerSaveData();
		helper.SaveUserData(5, 6, 5, 1, 20f);
		helper.GetSettingsData();
		helper.SaveSettings(Powersource.PowerbyHoldAndSinus);
		// Deleting the level 1 file makes the reload write it again with 12 blank entries, while
		// quest 0 of level 1 keeps its highscore of 5 and the settings keep the saved scheme.
		File.Delete(Path.Combine(dir, "Player_Data_Level_1.xml"));

		Engine.Reset();
		Application.persistentDataPath = dir;
		var again = Data();
		Assert.True(File.Exists(Path.Combine(dir, "Player_Data_Level_1.xml")));
		Assert.Equal(12, again.playerDataList[0].Count);
		Assert.All(again.playerDataList[0], q => Assert.Equal(0, q.ShotsAmount));
		Assert.Equal(5, again.GetPlayerSaveDataForQuestInLevel(0, 1).Highscore);
		Assert.Equal(Powersource.PowerbyHoldAndSinus, again.GetUserSettings().ControlScheme);
	}
}
