// Jobs 7, 8, 13, 14, 15, 18: playing a quest in the host's level scenes, typed as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	/// <summary>A fresh player whose options hold a control scheme, in a quest after its countdown.</summary>
	internal static Host.Session Play(string scene, Powersource scheme = Powersource.PowerbyHoldAndLoop, string dir = null)
	{
		// A given dir keeps the saves Stars prepared, since that argument runs before this body;
		// only without one is a fresh world made.
		dir = dir ?? World.Fresh();
		Host.Scenes.DataObject();
		var helper = new GameObject("Options").AddComponent<BaseHelperObject>();
		helper.LoadQuestAndPlayerDataForSpecificQuest(0, 0);
		helper.GetSettingsData();
		// The scheme is saved before the session starts, so the quest loaded below plays with it.
		helper.SaveSettings(scheme);
		var s = World.Start(new StringWriter(), dir);
		s.Execute("load " + scene);
		// 3.2 s outlast the "3 2 1" countdown.
		s.Execute("wait 3.2");
		return s;
	}

	/// <summary>A fresh player who won these quests of a level with three stars each.</summary>
	internal static string Stars(int level, System.Collections.Generic.IEnumerable<int> quests)
	{
		string dir = World.Fresh();
		Host.Scenes.DataObject();
		var helper = new GameObject("Saves").AddComponent<BaseHelperObject>();
		foreach (int q in quests)
		{
			helper.LoadQuestAndPlayerDataForSpecificQuest(q, level);
			// Twenty hits of twenty balls, no misses and a time of 1 s give each quest its three
			// stars.
			helper.SaveUserData(20, 20, 20, 0, 1);
		}
		return dir;
	}

	/// <summary>Turns the aim (Mouse X, a degree a frame), holds space for the lane (hold and loop:
	/// 0.04 a frame), lets go, waits for the ball to come down and turns back.</summary>
	internal static void Throw(Host.Session s, int lane, int yaw = 0, float wait = 2.5f)
	{
		Turn(s, yaw);
		s.Execute("keydown space");
		// At 0.04 a frame, 25 frames step one lane and 12 more land mid-lane: lane 0 charges 12 ×
		// 0.04 = 0.48, and lane 2 charges 62 × 0.04 = 2.48.
		s.Execute("frames " + (25 * lane + 12));
		s.Execute("keyup space");
		s.Execute("wait " + wait);
		// Turning back restores the aim for the next throw.
		Turn(s, -yaw);
	}

	static void Turn(Host.Session s, int yaw)
	{
		if (yaw == 0) return;
		s.Execute("axis Mouse X " + Math.Sign(yaw));
		s.Execute("frames " + Math.Abs(yaw));
		s.Execute("axis Mouse X 0");
	}

	internal static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	/// <summary>
	/// Returns the first live object with exactly that name, or null.
	/// </summary>
	internal static GameObject Named(string name) { return Engine.LiveObjects().FirstOrDefault(g => g.name == name); }

	[Fact]
	public void QuestIsThrownHitOrMissedEndedWithStarsAndSaved()
	{
		// World.Start is used directly, without Play, so the session runs under the scheme of a
		// first start.
		string dir = World.Fresh();
		var s = World.Start(new StringWriter(), dir);
		s.Execute("load Level1_Quest1");
		Assert.Contains("Countdown \"3 2 1\"", Engine.Screen());
		s.Execute("wait 3.2");
		s.Execute("keydown space"); // the first start's scheme, hold and swing: a short press is lane 0
		s.Execute("keyup space");
		s.Execute("wait 1.2");
		string screen = Engine.Screen();
		// One hit of Quest1's three leaves "2X", the hits still needed; the popup scores 1, and
		// the bin plays its sound and particle.
		Assert.Contains("HUD/HUD_menuplane0 \"2X\"", screen);
		Assert.Contains("ScorePopup(Clone) \"1\"", screen);
		Assert.Contains("sound Hit_Bin", screen);
		Assert.NotNull(Named("BinHitParticle(Clone)"));
		s.Execute("wait 1");
		var aim = Find<Aim_MouseMovement>();
		foreach (var step in new[] { Tuple.Create(-1, 10, 35f), Tuple.Create(1, 15, 45f) })
		{
			s.Execute("axis Mouse Y " + step.Item1);
			s.Execute("frames " + step.Item2);
			s.Execute("axis Mouse Y 0");
			Assert.Equal(step.Item3, aim.GetVerticalOffset());
		}
		Turn(s, 30);
		// The mouse button throws too, and aimed 30° off, this ball misses.
		s.Execute("mousebutton 0 down");
		s.Execute("mousebutton 0 up");
		s.Execute("wait 2.5");
		Assert.Equal(1, Find<SessionPlayerData>().GetNumberOfMisses());
		Turn(s, -30);
		// Two more presses hit, making three of four balls: 75% aim and all three stars.
		for (int i = 0; i < 2; i++)
		{
			s.Execute("key space");
			s.Execute("wait 2.5");
		}
		screen = Engine.Screen();
		Assert.Contains("\"Quest complete!\"", screen);
		Assert.Contains("_menuplane4 \"75%\"", screen);
		foreach (var star in new[] { "ScoreStar", "TimeStar", "AimStar" }) Assert.Contains(star, screen);
		Engine.Reset();
		Application.persistentDataPath = dir;
		var saved = Host.Scenes.DataObject().GetComponent<XmlDataManager>().GetPlayerSaveDataForQuestInLevel(0, 0);
		// The reload from disk shows the saved counts: 3 hits of 4 balls and 1 miss.
		Assert.Equal(new[] { 3, 4, 1 }, new[] { saved.ShotsHit, saved.ShotsAmount, saved.ShotsMissed });

		s = Play("Level1_Quest2"); // five balls into one bin, each on the ones lying there
		for (int i = 0; i < 5; i++) Throw(s, 0);
		Assert.Contains("\"Quest complete!\"", Engine.Screen());
	}

	[Fact]
	public void PauseStopsTimeAndResultLeadsToNextRetryOrMenu()
	{
		var s = Play("Level1_Quest1");
		// Escape pauses: the session clock stops, and the HUD gives way to the pause menu.
		s.Execute("key escape");
		float passed = Find<SessionPlayerData>().GetTimePassedSinceStartup();
		s.Execute("wait 1");
		Assert.Equal(passed, Find<SessionPlayerData>().GetTimePassedSinceStartup());
		Assert.Contains("IngameMenuPause_button2 \"Resume\"", Engine.Screen());
		Assert.DoesNotContain("HUD_", Engine.Screen());
		s.Execute("key escape");
		Assert.Equal(1f, Time.timeScale);
		// The right mouse button pauses as well, setting the time scale to 0.
		s.Execute("mousebutton 1 down");
		s.Execute("mousebutton 1 up");
		Assert.Equal(0f, Time.timeScale);
		s.Execute("click IngameMenuPause_button2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("HUD_menuplane0 \"3X\"", Engine.Screen());
		Assert.InRange(Named("HUD_menuplane5").renderer.material.GetFloat("_Cutoff"), 0.5f, 0.995f); // the time bar's fill runs down from 1
		for (int i = 0; i < 3; i++) Throw(s, 0);
		// After three hits, button8 of the result leads to the next quest.
		s.Execute("click IngameMenuEndResult_button8");
		s.Execute("wait 1");
		Assert.Equal("Level1_Quest2", Application.loadedLevelName);
		s.Execute("wait 3");
		Throw(s, 0);
		s.Execute("key escape");
		// Pause button3 retries the same quest with its ball count back at 0; button4 then returns
		// to the main menu scene.
		s.Execute("click IngameMenuPause_button3");
		s.Execute("wait 1");
		Assert.Equal("Level1_Quest2", Application.loadedLevelName);
		Assert.Equal(0, Find<SessionPlayerData>().GetNumberOfBalls());
		s.Execute("wait 3");
		s.Execute("key escape");
		s.Execute("click IngameMenuPause_button4");
		s.Execute("wait 1");
		Assert.Equal("MainMenuTest", Application.loadedLevelName);
		s.Execute("load Level1_Quest3");
		s.Execute("wait 3.2");
		// Quest 3 asks for five hits, so the HUD starts at "5X".
		Assert.Contains("HUD_menuplane0 \"5X\"", Engine.Screen());
	}

	[Fact]
	public void EachThrowSwitchesTheFanWhosePushMovesTheBall()
	{
		var s = Play("Level2_Quest1");
		var manager = Find<VentilatorManager>();
		var powers = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 4; i++)
		{
			// The active fan alternates 0, 1, 0, 1, switching once per throw.
			Assert.Equal(i % 2, manager.activeVentilator);
			var fan = manager.GetActiveVentilator().GetComponent<Ventilator_Push>();
			float power = fan.GetfPower(), side = fan.v3DirectionOfEffect.x;
			powers.Add(power);
			Assert.Equal(power.ToString(), Named("WindStrength").GetComponent<TextMesh>().text);
			Assert.Equal(new[] { power, side }, new[] { Find<AnimationBlend>().windStrength, Find<AnimationBlend>().windDir });
			Throw(s, 1);
			float x = Engine.LiveObjects().Last(g => g.name == "PaperBall(Clone)").transform.position.x;
			// The ball's sideways drift, signed by the fan's side, must lie between 0.5 and 0.8
			// times the fan's power.
			Assert.InRange(x * side, power * 0.5f, power * 0.8f + 0.01f);
		}
		// The powers differ across the four throws, so a switch can bring a new strength.
		Assert.True(powers.Distinct().Count() > 1);
		// The windsock points along the wind direction while its pole stays upright.
		Assert.Equal(new Vector3(Find<AnimationBlend>().windDir, 0, 0), Named("Windsock").transform.forward, new Tolerance());
		Assert.Equal(Vector3.up, Named("WindsockPole").transform.up);
	}

	[Fact]
	public void BinsMoveAfterHitsOrByThemselvesFallStandUpAndTakeTurns()
	{
		var s = Play("Level1_Quest7");
		s.Execute("wait 2");
		var bin = Named("Bin00").GetComponent<MoveToRandomPos>();
		// Bin positions run three to a row: at % 3 is the lane and at / 3 picks the yaw, so
		// position 4 is lane 1 at -12°.
		int at = bin.newPosNbr;
		Assert.Equal(Find<RandomBinPosManager>().GetPossibleBinPos(at).transform.position, bin.transform.position, new Tolerance());
		Throw(s, at % 3, new[] { 0, -12, 12 }[at / 3]);
		Assert.Equal(1, Find<SessionPlayerData>().GetNumberOfHits());
		// A hit sends the bin to a new position, which it reaches within 3 s; three positions are
		// then marked occupied.
		Assert.NotEqual(at, bin.newPosNbr);
		s.Execute("wait 3");
		Assert.Equal(Find<RandomBinPosManager>().GetPossibleBinPos(bin.newPosNbr).transform.position, bin.transform.position, new Tolerance());
		Assert.Equal(3, Find<RandomBinPosManager>().possibleBinPositions.Count(p => p.bOccupied));

		s = Play("Level2_Quest5");
		var before = Named("Bin00").transform.position;
		s.Execute("wait 5");
		// In Level2_Quest5 the bin moves within 5 s without being hit.
		Assert.NotEqual(before, Named("Bin00").transform.position);

		s = Play("Level1_Quest6"); // every bin: a hit bin is closed until the quest is won
		Throw(s, 0);
		// The second throw into the closed bin misses, and hitting the other two bins wins the
		// quest.
		Throw(s, 0);
		Assert.Equal(new[] { 1, 1 }, new[] { Find<SessionPlayerData>().GetNumberOfHits(), Find<SessionPlayerData>().GetNumberOfMisses() });
		Assert.Contains("Bin00/BinModel closed", Engine.Screen());
		Throw(s, 1);
		Throw(s, 2);
		Assert.Contains("\"Quest complete!\"", Engine.Screen());

		s = Play("Level1_Quest11"); // every bin in a row: a miss opens all bins again
		Throw(s, 0);
		// A hit bin stands up; the miss at 30° makes it fall and opens every bin, so after hit,
		// miss and hit the count is one hit.
		Assert.True(Named("Bin00").transform.GetChild(0).animation["BinStandUp"].enabled);
		Throw(s, 0, 30);
		Assert.True(Named("Bin00").transform.GetChild(0).animation["BinFallDown"].enabled);
		Assert.DoesNotContain("closed", Engine.Screen());
		Throw(s, 0);
		Assert.Contains("Bin00/BinModel closed", Engine.Screen());
		Assert.Equal(1, Find<SessionPlayerData>().GetNumberOfHits());

		s = Play("Level2_Quest6");
		// Exactly one bin model plays its fall animation at a time, and after 3.1 s it is a
		// different one.
		Func<string> down = () => Engine.LiveObjects().Single(g => g.name == "BinModel" && g.animation["BinFallDown"].enabled).transform.parent.name;
		string first = down();
		s.Execute("wait 3.1");
		Assert.NotEqual(first, down());
		Object.Destroy(Find<RabbitHole>());
		new GameObject("OneBinHole").AddComponent<RabbitHole>().bins = new System.Collections.Generic.List<GameObject> { Named("Bin03") };
		// The hole is swapped for one that knows only Bin03, and the wait runs on a task with a 20
		// s limit so the test fails instead of blocking if choosing from one bin does not finish.
		Assert.True(System.Threading.Tasks.Task.Run(() => s.Execute("wait 3.1")).Wait(20000));
		Assert.True(Named("Bin03").transform.GetChild(0).animation["BinFallDown"].enabled);
	}

	[Fact]
	public void PlaceableBallIsHeldKnockedOnPushedAndCounted()
	{
		var s = Play("Level1_Quest8");
		Throw(s, 0);
		var placeable = Named("PlaceableBall(Clone)");
		// The first throw brings a placeable ball to its spawner, where it is held without
		// gravity.
		Assert.Equal(Named("PlaceableBallSpawner").transform.position, placeable.transform.position);
		Assert.False(placeable.rigidbody.useGravity);
		// A throw at the prop's yaw knocks it loose: it falls, stops being placeable and triggers
		// its zone, and both balls count as hits.
		Throw(s, 2, (int)Host.Scenes.PropYaw);
		Assert.True(placeable.rigidbody.useGravity);
		Assert.False(placeable.GetComponent<PaperBall>().IsPlaceable);
		Assert.True(placeable.GetComponent<PaperBall>().bTriggeredZone);
		Assert.Equal(new[] { 2, 0 }, new[] { Find<SessionPlayerData>().GetNumberOfHits(), Find<SessionPlayerData>().GetNumberOfMisses() });
		Throw(s, 0);
		// Another throw spawns a second placeable ball.
		Assert.Equal(2, Engine.LiveObjects().Count(g => g.name == "PlaceableBall(Clone)"));
	}

	[Fact]
	public void OfficeDressingReactsAndMoves()
	{
		// Eight three-star quests of level 1 put a bronze trophy in the office.
		var s = Play("Level1_Quest2", Powersource.PowerbyHoldAndLoop, Stars(0, Enumerable.Range(0, 8)));
		Assert.NotNull(Named("TrophyBronze(Clone)"));
		var chair = Named("OfficeChair").transform.position;
		var fan = Named("CeilingFan").transform.rotation;
		s.Execute("click Phone");
		Assert.True(Named("Phone").animation.isPlaying);
		foreach (var target in new[] { Tuple.Create(2, -20, "Monitor"), Tuple.Create(0, -20, "Plant"), Tuple.Create(1, 20, "DeskLamp") })
		{
			// A 1.3 s wait checks each object's animation soon after it is hit.
			Throw(s, target.Item1, target.Item2, 1.3f);
			Assert.True(Named(target.Item3).animation.isPlaying);
		}
		Assert.Contains("sound HitObjectSound", Engine.Screen());
		Throw(s, 1, -20);
		// The folder that was knocked down stops near the floor and freezes.
		Assert.True(Named("FallingFolder").GetComponent<StopAllMovement>().GetFreeze());
		Assert.InRange(Named("FallingFolder").transform.position.y, 0f, 0.4f);
		var stapler = Named("Stapler");
		Throw(s, 0, 20);
		// The hit stapler is replaced by a clone that comes to rest where Falling(0, 20, 1f) says.
		Assert.False(stapler);
		Assert.Equal(Host.Scenes.Falling(0, 20, 1f), Named("Stapler(Clone)").transform.position, new Tolerance());
		Throw(s, 0, 0, 1f);
		var popup = Named("ScorePopup(Clone)").transform.position;
		s.Execute("frames 10");
		// The score popup rises, then is gone within 2 s.
		Assert.True(Named("ScorePopup(Clone)").transform.position.y > popup.y);
		s.Execute("wait 2");
		Assert.Null(Named("ScorePopup(Clone)"));
		Assert.NotEqual(chair, Named("OfficeChair").transform.position);
		Assert.NotEqual(fan, Named("CeilingFan").transform.rotation);
		Assert.True(Named("WallClock").transform.localScale.x > 1f);
		// The cable mesh is built with 9 vertices.
		Assert.Equal(9, Named("Cable").GetComponent<MeshFilter>().mesh.vertexCount);
		Assert.False(Named("CoffeeSteam").particleEmitter.emit);
		Assert.Equal(0.5f, Named("DeskFlag").animation["FlagWave"].weight);
	}

	[Fact]
	public void DressingKeepsItsSizePathTurnPaceCaseAndSpawnDelay()
	{
		var s = Play("Level1_Quest2");
		var far = new GameObject("FarSign");
		far.transform.position = Camera.main.transform.position + new Vector3(0, 0, 60);
		far.AddComponent<SameScaleOverDistance>();
		var cable = new GameObject("FarCable");
		cable.transform.position = new Vector3(1, 2, 3);
		cable.AddComponent<CableCreator>().pointArray = new[] { new Vector3(0, 0, 1) };
		var turn = new GameObject("Turner").AddComponent<InterpolateTransform>();
		// A 90° turn at 90° a second reaches its goal in one second and, since it is not set to
		// return, deactivates.
		turn.v3GoalRotationAxis_AbsoluteLocal = Vector3.up; turn.fGoalRotation = 90; turn.fRotationSpeed = 90; turn.bShouldIReturnAfterCompletion = false; turn.bActive = true;
		var cases = new GameObject("Cases").AddComponent<SwitchCaseByValue>();
		cases.objectsForCases = new System.Collections.Generic.List<GameObject> { Engine.CreateAsset(() => new GameObject("CaseLow")), null };
		cases.limitForCases = new System.Collections.Generic.List<int> { 0, 1000 };
		var drawer = Named("Drawer");
		drawer.GetComponent<MoveTo>().SetActiv(true);
		s.Execute("frames 1");
		// At 60 units from the camera, the sign is scaled to 2.5.
		Assert.Equal(2.5f, far.transform.localScale.x);
		Assert.Equal(new Vector3(1, 0, 1), cable.GetComponent<MeshFilter>().mesh.vertices[0]);
		Assert.InRange(drawer.transform.position.z, 1.45f, 1.49f);
		Assert.NotNull(Named("CaseLow(Clone)"));
		var spawner = Find<CreateEmitterAtPoint>();
		// The effect is spawned with a 1 s delay, so it is absent after 0.5 s and present after
		// 1.5 s.
		spawner.SpawnParticleEffectAtPosition("BinHitParticle", Named("Bin00"), 1f);
		s.Execute("wait 0.5");
		Assert.Null(Named("BinHitParticle(Clone)"));
		s.Execute("wait 1");
		Assert.NotNull(Named("BinHitParticle(Clone)"));
		Assert.False(turn.GetActive());
		// By now the turner has stopped at 90°.
		Assert.InRange(turn.transform.eulerAngles.y, 89.9f, 90.1f);
		s.Execute("mouse 400 599");
		spawner.SpawnParticleEffectAtMousePosition("BinHitParticle", 0f);
		s.Execute("frames 1");
		Assert.Equal(1, Engine.LiveObjects().Count(g => g.name == "BinHitParticle(Clone)"));
	}

	class Tolerance : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		/// <summary>
		/// Vectors count as equal when they lie within 0.05 of each other.
		/// </summary>
		public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.05f; }
		/// <summary>
		/// A constant hash keeps near-equal vectors from being split by their hashes and leaves the
		/// decision to Equals.
		/// </summary>
		public int GetHashCode(Vector3 v) { return 0; }
	}
}
