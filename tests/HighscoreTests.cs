// Jobs 9 and 10: the endless game with its local top ten and the online highscores, typed into the
// host as a player would, against the stand-in server started here on a free loopback port; then
// the rules they rest on: the top ten insertion, the server's answers, cycling, the error messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class HighscoreTests
{
	/// <summary>
	/// Nothing in this class starts a server on this port; the tests use it wherever sending must
	/// fail.
	/// </summary>
	static string ClosedUrl() { return "http://127.0.0.1:" + HighscoreServer.FreePort() + "/php/highscore.php"; }

	/// <summary>A form post to the server, as the game sends them.</summary>
	static string Post(string url, params string[] fields)
	{
		var form = new List<KeyValuePair<string, string>>();
		// Fields come in name, value pairs, so ("option", "save") becomes option=save; the call
		// blocks on .Result until the server's answer is read.
		for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		using (var client = new HttpClient()) return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	static Host.Session Start(string url, string dir = null)
	{
		// Output goes to a throwaway writer; a caller that passes dir has already called
		// World.Fresh and seeded it, and without dir a fresh world is made here.
		var s = new Host.Session(new StringWriter()) { SaveDir = dir ?? World.Fresh(), HighscoreUrl = url };
		s.Start();
		return s;
	}

	/// <summary>A local top ten with these scores, named A, B, C ... (level 1).</summary>
	static void Seed(params int[] scores)
	{
		var data = Host.Scenes.DataObject().GetComponent<XmlDataManager>();
		// Takes exactly ten scores, one per place, all at level 1, and writes them before the
		// session starts so the game loads them.
		for (int i = 0; i < 10; i++) { var h = data.freeGameHighscores[i]; h.Name = ((char)('A' + i)).ToString(); h.Score = scores[i]; h.Level = 1; }
		data.WriteFreeGameHighscoreToXml();
	}

	static List<PlayerFreeGameHighscores> Read(string dir)
	{
		return new GameObject("Reader").AddComponent<XmlReader>().ReadPlayerHighscoreDataXML(Path.Combine(dir, "Player_Misc_Data.xml"));
	}

	/// <summary>What the screen shows of the object of that name: its text, or its [material].</summary>
	static string Seen(string name)
	{
		// The leading slash and trailing space match a whole name after its parent path:
		// "/HUD_menuplane2 " does not match HUD_menuplane20, and the line HUD/HUD_menuplane0 "2X"
		// gives 2X.
		string key = "/" + name + " ";
		var line = Engine.Screen().Split('\n').FirstOrDefault(l => l.Contains(key));
		return line == null ? null : line.Substring(line.IndexOf(key) + key.Length).Trim('"', '[', ']');
	}

	/// <summary>The end of an endless game of level 1 (no hit), with the name box open.</summary>
	static Host.Session NameBox(string url)
	{
		// Ninety-five seconds outlast the endless game's clock, so the end screen is up when its
		// button4 opens the name box.
		var s = Start(url);
		s.Execute("load Level1_Quest13");
		s.Execute("wait 95");
		s.Execute("click IngameMenuEndResult_button4");
		return s;
	}

	static void Hit(Host.Session s)
	{
		// A short press and release throws into the first lane, and 1.2 s lets the ball land.
		s.Execute("keydown space");
		s.Execute("keyup space");
		s.Execute("wait 1.2");
	}

	[Fact]
	public void EndlessGameRunsOnItsTimeEachHitAddsTimeAndATypedNameEntersTheLocalTopTen()
	{
		using (var server = new HighscoreServer())
		{
			string dir = World.Fresh();
			// Two hits score 2, which goes below B's 3 and above C's 1, pushing J off the list.
			Seed(5, 3, 1, 1, 1, 1, 1, 1, 1, 1);
			var s = Start(server.Url, dir);
			s.Execute("load MainMenuTest");
			MenuTests.Go(s, "MainMenu_button1", "StoryOrFreeMenu_button3", "LevelMenuEndless_button2", "InfoBoxEndless_button4");
			s.Execute("wait 3.5");
			Assert.Equal("01:29", Seen("HUD_menuplane2"));
			Hit(s);
			Hit(s);
			Assert.Equal(new[] { "2X", "01:30" }, new[] { Seen("HUD_menuplane0"), Seen("HUD_menuplane2") }); // 2.5 s later, 4 s more
			// After 90 more seconds the HUD is still up and no result shows, because the hits
			// added time; three more seconds end the game with 2 shown.
			s.Execute("wait 90");
			Assert.NotNull(Seen("HUD_menuplane2"));
			Assert.Null(Seen("IngameMenuEndResult_menuplane1"));
			s.Execute("wait 3");
			Assert.Equal("2", Seen("IngameMenuEndResult_menuplane1"));
			s.Execute("click IngameMenuEndResult_button4");
			s.Execute("type Bob");
			// One frame lets the typed text reach the text field.
			s.Execute("frames 1");
			Assert.Contains("[TextField] Bob", Engine.Screen());
			Assert.Equal("Bob", Seen("ModalBoxEnterName_menuplane1"));
			MenuTests.Go(s, "IngameMenuEndResult_button7", "LevelMenuEndless_button9", "StoryOrFreeMenu_button4", "MainMenu_button3");
			Assert.Equal(new[] { "A", "B", "Bob", "C", "D", "E", "F", "G", "H", "I" }, Read(dir).Select(h => h.Name));
			// Bob's row at place 3 fills planes 13 to 16, and plane 18 shows C, the next name.
			Assert.Equal(new[] { "3.", "Bob", "1", "2" }, new[] { 13, 14, 15, 16 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));
			Assert.Equal("C", Seen("HighscoreMenu_menuplane18"));
		}
	}

	[Fact]
	public void OnlineViewListsByDifficultyAndDayTakesANameAndSaysWhenTheServerIsGone()
	{
		using (var server = new HighscoreServer())
		{
			// Two raw saves, Ann at level 1 and Cid at level 2, fill the online lists before the
			// game opens its view.
			Post(server.Url, "option", "save", "playername", "Ann", "level", "1", "score", "4");
			Post(server.Url, "option", "save", "playername", "Cid", "level", "2", "score", "9");
			var s = Start(server.Url);
			s.Execute("load MainMenuTest");
			MenuTests.Go(s, "MainMenu_button3");
			// The view opens on level 1 for today; each click on button57 moves the day on, to all
			// time and then to yesterday, where no entry shows as "-".
			Assert.Equal(new[] { "", "Online", "Chosen", "Today", "01.", "Ann", "4", "-" }, new[] { 45, 46, 49, 56, 59, 60, 61, 63 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));
			MenuTests.Go(s, "HighscoreMenu_button57");
			Assert.Equal(new[] { "All time", "Ann" }, new[] { 56, 60 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));
			MenuTests.Go(s, "HighscoreMenu_button57");
			Assert.Equal(new[] { "Yesterday", "-" }, new[] { 56, 60 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));
			// After buttons 55 and 54 the all time list shows Cid's 9, a level 2 score; buttons 47
			// and 52 then lead to a view with no entry.
			MenuTests.Go(s, "HighscoreMenu_button55", "HighscoreMenu_button54");
			Assert.Equal(new[] { "NotChosen", "Chosen", "All time", "Cid", "9" }, new[] { 49, 51, 56, 60, 61 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));
			MenuTests.Go(s, "HighscoreMenu_button47", "HighscoreMenu_button52");
			Assert.Equal(new[] { "Chosen", "-" }, new[] { 53, 60 }.Select(i => Seen("HighscoreMenu_menuplane" + i)));

			s.Execute("load Level1_Quest13");
			s.Execute("wait 3.5");
			Hit(s);
			s.Execute("wait 92");
			// One hit scores 1, below Ann's 4, so the end screen gives place 2 for today and for
			// all time before the name is sent.
			Assert.Equal("Today: place 2. All time: place 2.", Seen("IngameMenuEndResult_menuplane2"));
			s.Execute("click IngameMenuEndResult_button4");
			s.Execute("type Bob");
			s.Execute("click ModalBoxEnterName_button3");
			s.Execute("frames 2");
			Assert.Null(Seen("ModalBoxEnterName_button3"));
			Assert.Equal(new[] { "NotYourPlace", "01.", "Ann", "4", "YourPlace", "02.", "Bob", "1", "Today: place 2. All time: place 2." },
				new[] { 14, 15, 16, 17, 18, 19, 20, 21, 54 }.Select(i => Seen("HighScoreMenuIngame_menuplane" + i)));
			// The server answers a top ten as name&score&level entries, each closed by "|||".
			Assert.Equal("Ann&4&1|||Bob&1&1|||", Post(server.Url, "option", "topten", "level", "1", "time", "today"));

			server.Dispose();
			// With the server gone, within 5.5 s the ingame highscore menu shows its no-connection
			// message, Offline and an empty row.
			s.Execute("wait 5.5");
			Assert.Equal(new[] { "Leider konnte keine Verbindung hergestellt werden!", "Offline", "-" }, new[] { 1, 2, 16 }.Select(i => Seen("HighScoreMenuIngame_menuplane" + i)));
		}
	}

	[Fact]
	public void LocalTopTenPlacesTheScorePushesTheRestDownAndDropsTheLast()
	{
		// Each run seeds a new directory, adds the hits straight to the session data and saves
		// under "Q&A", a name the local list keeps as it is.
		Func<int, int[], List<PlayerFreeGameHighscores>> save = (hits, scores) =>
		{
			string dir = World.Fresh();
			Seed(scores);
			var s = Start(ClosedUrl(), dir);
			s.Execute("load Level2_Quest13");
			var player = LevelTests.Find<SessionPlayerData>();
			for (int i = 0; i < hits; i++) player.AddBall(true, 1);
			var manager = LevelTests.Find<SessionManager>();
			manager.userNameHighscore = "Q&A";
			manager.SaveDataIfWorthIt();
			return Read(dir);
		};
		var first = save(9, new[] { 5, 3, 3, 2, 2, 1, 1, 1, 0, 0 });
		// Nine hits beat A's 5, so Q&A takes place 1 with score 9 at level 2, and the places run 1
		// to 10.
		Assert.Equal("Q&A A B C D E F G H I", string.Join(" ", first.Select(h => h.Name)));
		Assert.Equal(Enumerable.Range(1, 10), first.Select(h => h.Place));
		Assert.Equal(new[] { 9, 2 }, new[] { first[0].Score, first[0].Level });
		// Three hits tie with B and C and go after them, not before.
		Assert.Equal("A B C Q&A D E F G H I", string.Join(" ", save(3, new[] { 5, 3, 3, 2, 2, 1, 1, 1, 0, 0 }).Select(h => h.Name)));
		// A score of 1 goes after the four existing 1s, and J's 0 drops off the end.
		Assert.Equal("A B C D E F G H I Q&A", string.Join(" ", save(1, new[] { 5, 3, 3, 2, 2, 1, 1, 1, 1, 0 }).Select(h => h.Name)));
		// With no score below 1, a score of 1 does not enter and the list stays A to J.
		Assert.Equal("A B C D E F G H I J", string.Join(" ", save(1, new[] { 5, 3, 3, 2, 2, 1, 1, 1, 1, 1 }).Select(h => h.Name)));
	}

	[Fact]
	public void ServerAnswersAreParsedIntoSavesListsOnlineStateAndPlaces()
	{
		using (var server = new HighscoreServer())
		{
			World.Fresh();
			var online = new GameObject("HighscoreOnline").AddComponent<HighscoreOnline>();
			online.url = server.Url;
			var saves = new List<HighscoreSaveReturn>();
			List<PlayerFreeGameHighscores> list = null;
			bool up = false;
			int[] places = null;
			online.OnSaveHighscoreReady += r => saves.Add(r);
			online.OnGetHighscoreReady += l => list = l;
			online.OnGetOnlineStatus += o => up = o;
			online.OnGetPlaceReady += (today, all) => places = new[] { today, all };
			online.SaveHighscore("Ann", 2, 7);
			online.SaveHighscore("Bea", 2, 9);
			online.SaveHighscore("Cid", 3, 12);
			// "Bullshit" is answered as blacklisted, and a name holding "&", the separator of the
			// server's answers, as an error.
			online.SaveHighscore("Bullshit", 2, 20);
			online.SaveHighscore("A&B", 2, 20);
			online.GetHighscoreList(2, HighscoreTime.today);
			online.GetOnlineStatus();
			online.GetPlaceByScore(2, 8);
			// A single frame delivers every answer to the requests made above.
			Engine.Frame();
			Assert.Equal(new[] { HighscoreSaveReturn.success, HighscoreSaveReturn.success, HighscoreSaveReturn.success, HighscoreSaveReturn.blacklist, HighscoreSaveReturn.error }, saves);
			// Cid's 12 is a level 3 score, so the level 2 list for today holds Bea then Ann, and a
			// score of 8 places second both today and all time.
			Assert.Equal("1 Bea 9 2|2 Ann 7 2", string.Join("|", list.Select(h => h.Place + " " + h.Name + " " + h.Score + " " + h.Level)));
			Assert.True(up);
			Assert.Equal(new[] { 2, 2 }, places);
			online.GetHighscoreList(2, HighscoreTime.yesterday);
			Engine.Frame();
			Assert.Empty(list);
		}
	}

	[Fact]
	public void DifficultyAndDayCycleBothWays()
	{
		World.Fresh();
		var manager = new GameObject("HighscoreOnline").AddComponent<HighscoreOnlineManager>();
		// Each cycle steps three times and records the value after each step.
		Func<Action, Func<object>, string> cycle = (step, value) => string.Join(" ", Enumerable.Range(0, 3).Select(i => { step(); return value().ToString(); }));
		// Difficulty starts at easy: forward runs medium, hard, back to easy; backward runs hard,
		// medium, easy.
		Assert.Equal("medium hard easy", cycle(manager.CycleDifficultyFwd, () => manager.hsDifficulty));
		Assert.Equal("hard medium easy", cycle(manager.CycleDifficultyBwd, () => manager.hsDifficulty));
		// The day starts at alltime and runs forward through yesterday and today, and backward the
		// other way.
		Assert.Equal("yesterday today alltime", cycle(manager.CycleTimeFwd, () => manager.hsPlacementTime));
		Assert.Equal("today yesterday alltime", cycle(manager.CycleTimeBwd, () => manager.hsPlacementTime));
	}

	[Fact]
	public void NameBoxSaysWhenTheNameIsEmptyOrBlacklistedOrTheServerCannotBeReached()
	{
		using (var server = new HighscoreServer())
		{
			var s = NameBox(server.Url);
			s.Execute("click ModalBoxEnterName_button3");
			Assert.Equal("Please enter a name.", Seen("ModalBoxEnterName_menuplane2"));
			s.Execute("type Bullshit");
			s.Execute("click ModalBoxEnterName_button3");
			Assert.Equal("This name is not allowed.", Seen("ModalBoxEnterName_menuplane2"));
			// Neither rejected name reached the server: the all time list for level 1 is empty.
			Assert.Equal("", Post(server.Url, "option", "topten", "level", "1", "time", "alltime"));
		}
		var t = NameBox(ClosedUrl());
		t.Execute("type Bob");
		t.Execute("click ModalBoxEnterName_button3");
		Assert.Equal("Sending failed. Please check your connection.", Seen("ModalBoxEnterName_menuplane2"));
		var lost = new HighscoreServer(); // online when the box opens, gone when the name is sent
		var u = NameBox(lost.Url);
		// The server stops after the name box has opened, so only the send finds it gone.
		lost.Dispose();
		u.Execute("type Bob");
		u.Execute("click ModalBoxEnterName_button3");
		u.Execute("frames 2");
		Assert.Equal("Sending failed. Please check your connection.", Seen("ModalBoxEnterName_menuplane2"));
		// Restarting on the same port brings back the URL the session already holds.
		using (var back = new HighscoreServer(new Uri(lost.Url).Port))
		{
			u.Execute("wait 6"); // the next check finds it online
			u.Execute("click ModalBoxEnterName_button3");
			u.Execute("wait 1");
			Assert.StartsWith("Bob&", Post(back.Url, "option", "topten", "level", "1", "time", "alltime"));
		}
	}
}
