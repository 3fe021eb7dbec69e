// Jobs 17 and 19: the older wind range with its three launchers, and the overlays and helpers, typed
// into the host as a player would; then the rules of the target's point bands and of the skill shot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Debug = UnityEngine.Debug;

public class RangeTests
{
	/// <summary>
	/// Parses the digits after "[TextField] Score: " on the current screen. If that field is
	/// missing, the empty group makes float.Parse throw.
	/// </summary>
	static float Score() { return float.Parse(Regex.Match(Engine.Screen(), @"\[TextField\] Score: (\d+)").Groups[1].Value); }
	/// <summary>
	/// Mirrors the target's bands: under 25 gives 10, under 40 gives 25, and anything else gives
	/// 50. A negative wind falls in the first band.
	/// </summary>
	static float Band(float wind) { return wind < 25 ? 10 : wind < 40 ? 25 : 50; }

	[Fact]
	public void EachLauncherThrowsAHitScoresByTheWindItFacedAndAnOutOrBRerollsIt()
	{
		var s = World.Start(new StringWriter());
		// One session loads each range in turn, so each scene must set up its own launcher and
		// scoring on load.
		foreach (var range in new[] { "WindRange", "WindRangeAim", "WindRangeDrag" })
		{
			s.Execute("load " + range);
			s.Execute("mouse 400 300");
			s.Execute("wait 1");
			// A wind of 45 falls in the top band, so a hit must score Band(45) = 50. The hit then
			// rerolls the wind, which is why it differs afterwards.
			float wind = Ventilator.fWindStrength = 45f; // a strong wind: the range scores by it, it pushes no ball
			s.Execute("key space");
			s.Execute("wait 2");
			Assert.Contains("PaperBall(Clone)", Engine.Screen());
			Assert.Contains("[TextField] You Win!", Engine.Screen());
			Assert.NotEqual(wind, Ventilator.fWindStrength);
			Assert.Equal(Band(wind), Score());
			// The shown value is a tenth of the wind, so 30 is displayed as 3.
			Assert.Contains("[TextField] fWindStrength: " + Ventilator.fWindStrength / 100 * 10, Engine.Screen());
		}
		// The drag launcher's reset takes back the tilt its aim gives it at the start.
		Assert.True((Quaternion.Euler(20, 0, 90) * Vector3.right - LevelTests.Named("Launcher").transform.right).magnitude < 0.01f);
		// A throw aimed at the top of the screen misses: the wind is rerolled, but the score stays
		// as it was.
		float hit = Ventilator.fWindStrength, score = Score();
		s.Execute("mouse 400 0");
		s.Execute("key space");
		s.Execute("wait 2");
		Assert.NotEqual(hit, Ventilator.fWindStrength);
		Assert.Equal(score, Score());
		float outWind = Ventilator.fWindStrength;
		// Key b rerolls the wind with no throw. The ventilator then sits at z = -3 for a positive
		// wind and at z = 3 otherwise.
		s.Execute("key b");
		Assert.NotEqual(outWind, Ventilator.fWindStrength);
		Assert.Equal(Ventilator.fWindStrength > 0 ? -3 : 3, LevelTests.Named("Ventilator").transform.position.z);
	}

	[Fact]
	public void OverlaysShowTheCursorChangesSavedTextIsReadBackAndLowestQualityTurnsEffectsOff()
	{
		var logged = new List<string>();
		Action<string> log = logged.Add;
		Debug.Logged += log;
		// A local highscore server is used, with one score posted to it before the session starts.
		// The Helpers scene must then log that score as place 1.
		var server = new HighscoreServer();
		try
		{
			string url = server.Url;
			var form = new WWWForm();
			form.AddField("option", "save"); form.AddField("playername", "Ann"); form.AddField("level", "1"); form.AddField("score", "42");
			new WWW(url, form);
			var s = new Host.Session(new StringWriter()) { SaveDir = World.Fresh(), HighscoreUrl = url };
			s.Start();
			s.Execute("load WindRange");
			s.Execute("wait 1");
			// The WindRange overlay shows a fixed 60 FPS and the mesh counts of the scene.
			Assert.Contains("[TextField] 60.00 FPS", Engine.Screen());
			Assert.Contains("[Box] Initial Vertexcount = 32\nInitial Polycount = 48", Engine.Screen());
			s.Execute("load ConfigScreenWinMac");
			s.Execute("gui Beautiful");
			s.Execute("gui START");
			// The Beautiful quality turns two camera effects on. The Fastest quality, further
			// down, leaves none.
			Assert.Contains("effect DepthOfField34 on Main Camera\neffect BloomAndLensFlares on Main Camera", Engine.Screen());
			s.Execute("hover MainMenu_button1");
			Assert.Contains("[Label] CursorOverMenu", Engine.Screen());
			s.Execute("leave");
			Assert.Contains("[Label] CursorNormal", Engine.Screen());
			s.Execute("load Helpers");
			Assert.Contains("Place: 1 | Name: Ann | Level: 1 | Score: 42", logged);
			// The savedata command stores a text. Loading Helpers again must log it back, which
			// shows it was read from the save.
			s.Execute("savedata saved by SaveData");
			s.Execute("load Helpers");
			Assert.Contains("saved by SaveData", logged);
			s.Execute("load ConfigScreenWinMac");
			s.Execute("gui Fastest");
			s.Execute("gui START");
			Assert.Equal("MainMenuTest", Application.loadedLevelName);
			Assert.DoesNotContain("effect ", Engine.Screen());
		}
		finally { Debug.Logged -= log; server.Dispose(); }
	}

	[Theory]
	[InlineData(-60f, 10f)]
	[InlineData(24.9f, 10f)]
	[InlineData(25f, 25f)]
	[InlineData(39.9f, 25f)]
	[InlineData(40f, 50f)]
	[InlineData(50f, 50f)]
	public void TargetAddsPointsByTheWindStrengthBand(float wind, float points)
	{
		World.Fresh();
		// The target is built directly, with no scene. Its score starts at 0, so after one message
		// it holds exactly the band's points.
		var target = new GameObject("PaperBin").AddComponent<TargetVolume>();
		Ventilator.fWindStrength = wind;
		Engine.Message(target.gameObject, "AddPointsToScore");
		Assert.Equal(points, target.fScore);
	}

	[Theory]
	[InlineData("A,B,C", "A,B", false)]
	[InlineData("A,B", "A,B", true)]
	[InlineData("a,b", "B,A", false)]
	[InlineData("A,B", "X,Y", false)]
	public void SkillshotNeedsItsTargetsHitInOrder(string wanted, string hits, bool achieved)
	{
		World.Fresh();
		var skill = new GameObject("Skillshot").AddComponent<SkillshotManager>();
		// The hits must match the wanted list in full and in order. A shorter or different list
		// fails. The third case differs in both letter case and order.
		skill.lsSkillshotToAchieve = wanted.Split(',').ToList();
		Assert.Equal(achieved, skill.CheckIfSkillshotHasBeenAchieved(hits.Split(',').ToList()));
	}
}
