// The rules the level jobs rest on: session end and rewards, streaks, the throw force, the control
// schemes' power, the shuffle bag, free bin positions and which end screen follows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelTests;

public class LevelRuleTests
{
	static SessionPlayerData Balls(Host.Session s, int hits, int misses)
	{
		var data = Find<SessionPlayerData>();
		// The first `misses` balls miss and the rest hit, so (5, 4) counts four misses and then
		// five hits; two frames let the session judge them.
		for (int i = 0; i < hits + misses; i++) { data.AddBallToCounter(); data.AddBall(i >= misses, 1); }
		s.Execute("frames 2");
		return data;
	}
	static bool Active() { return Find<SessionManager>().IsSessionActive(); }

	[Fact]
	public void SessionEndsOnScoreAmmoTimeOrAimWithItsRewards()
	{
		// Level1_Quest3: 5 hits, 10 balls, stars within 45 s and 60% aim
		var s = Play("Level1_Quest3");
		Func<int> pile = () => Engine.Screen().Split('\n').Count(l => l.Contains("PileBall"));
		// Nine pile balls show before the first throw and one fewer after it.
		Assert.Equal(9, pile());
		Throw(s, 0);
		Assert.Equal(8, pile());
		// With the thrown ball, four more hits make five of five in time, which earns three stars
		// and ends the session.
		Assert.Equal(3, Balls(s, 4, 0).GetReward());
		Assert.False(Active());
		s = Play("Level1_Quest3");
		// Five hits in nine balls is about 56% aim, under the 60% needed, so two stars.
		Assert.Equal(2, Balls(s, 5, 4).GetReward());
		s = Play("Level1_Quest3");
		Balls(s, 0, 5);
		Assert.True(Active());
		// After six misses only four of the ten balls remain, too few for five hits, so the
		// session ends with no star.
		Assert.Equal(0, Balls(s, 0, 1).GetReward());
		Assert.False(Active());
		s = Play("Level1_Quest3");
		// Passing 45 s alone ends nothing; the five hits afterwards earn one star.
		s.Execute("wait 46");
		Assert.True(Active());
		Assert.Equal(1, Balls(s, 5, 0).GetReward());
		s = Play("Level1_Quest3");
		// With the time end condition set, passing 45 s ends the session.
		Find<ConditionChecker>().bTimeEndCondition = true;
		s.Execute("wait 46");
		Assert.False(Active());
		s = Play("Level1_Quest3");
		// With the aim end condition set, four balls leave the session running and the fifth ends
		// it.
		Find<ConditionChecker>().bAimEndCondition = true;
		Balls(s, 1, 3);
		Assert.True(Active());
		Balls(s, 1, 0);
		Assert.False(Active());
	}

	[Fact]
	public void MissInAStreakQuestTakesBackTheStreaksHits()
	{
		var s = Play("Level1_Quest4");
		var manager = Find<SessionManager>();
		// Each event follows a BallShot report, so every ball counts as arrived.
		foreach (var e in new[] { GameEvent.Hit, GameEvent.Hit, GameEvent.Miss, GameEvent.Hit })
		{
			manager.ReportToMe(GameEvent.BallShot, 0);
			manager.ReportToMe(e, e == GameEvent.Hit ? 1 : 0);
		}
		var data = Find<SessionPlayerData>();
		// The miss takes back both hits of the running streak: one hit stays, two are deleted, and
		// the last hit starts a new streak of one.
		Assert.Equal(new[] { 1, 2, 1, 1 }, new[] { data.GetNumberOfHits(), data.GetNumberOfDeletedHits(), data.GetNumberOfMisses(), data.GetCurrentStreakLength() });
		Assert.True(data.AreAllBallsArrived());
	}

	[Fact]
	public void ThrowForceCarriesTheBallToItsLaneAtAnyAngle()
	{
		World.Fresh();
		// Two launcher rotations are tried, one pitched 20° only and one pitched 5° with 15° of
		// yaw; the lane nodes stand at z 4 and 7, one unit high like the launcher.
		foreach (var angles in new[] { new Vector3(20, 0, 90), new Vector3(5, 15, 90) })
		{
			Engine.RegisterScene("Range" + angles.x, _ =>
			{
				for (int i = 0; i < 2; i++) new GameObject("LaneNode0" + i).AddComponent<LaneNode>().transform.position = new Vector3(0, 1, 4 + 3 * i);
				var go = new GameObject("Launcher");
				go.transform.position = new Vector3(0, 1, 0);
				go.transform.rotation = Quaternion.Euler(angles);
				go.AddComponent<LaneDataContainerLinear>().arrHitPoint = new List<Transform>();
				var scale = go.AddComponent<PlaceArrowScaleLines>();
				scale.top = scale.bottom = go.transform;
				scale.scaleLinePrefab = Engine.CreateAsset(() => new GameObject("Line"));
			});
			Engine.LoadScene("Range" + angles.x);
			Engine.Frame();
			var lanes = Find<LaneDataContainerLinear>();
			for (int i = 0; i < 2; i++)
			{
				var ball = new GameObject("Ball").AddComponent<Rigidbody>();
				ball.transform.position = lanes.transform.position;
				// The launch direction is the launcher's local right raised 25° more, at the force
				// the container gives for lane i.
				ball.velocity = Quaternion.Euler(lanes.transform.eulerAngles + new Vector3(25, 0, 0)) * Vector3.right * lanes.GetForceToThrowBall(i);
				while (ball.velocity.y > 0 || ball.transform.position.y > 1) Engine.Frame();
				// The ball is stepped until it falls back to height 1, and it must land within
				// 0.15 short or 0.1 long of its node.
				Assert.InRange(ball.transform.position.z, 4 + 3 * i - 0.15f, 4 + 3 * i + 0.1f);
				// Sideways, the landing point must lie on the yawed line x = z·tan(yaw), within
				// 0.05.
				Assert.InRange(ball.transform.position.x - ball.transform.position.z * Mathf.Tan(angles.y * Mathf.Deg2Rad), -0.05f, 0.05f);
			}
		}
	}

	static int Lane() { return Find<PowerByBase>().GetCurrentLane(); }
	/// <summary>
	/// Mouse Y is held at the given value only while space is down.
	/// </summary>
	static void Hold(Host.Session s, int frames, float mouseY = 0)
	{
		s.Execute("keydown space");
		s.Execute("axis Mouse Y " + mouseY);
		s.Execute("frames " + frames);
		s.Execute("axis Mouse Y 0");
		s.Execute("keyup space");
		s.Execute("wait 2.5");
	}

	[Fact]
	public void EachControlSchemeChargesItsOwnWay()
	{
		var s = Play("Level1_Quest1", Powersource.PowerbyHoldAndLoop);
		// Hold and loop: 62 frames give lane 2, and 80 run past the end back to lane 0.
		Hold(s, 62);
		Assert.Equal(2, Lane());
		Hold(s, 80);
		Assert.Equal(0, Lane());
		s = Play("Level1_Quest1", Powersource.PowerbyHoldAndSinus);
		// The sinus scheme reaches lane 2 at 60 frames and is back at lane 0 at 130.
		Hold(s, 60);
		Assert.Equal(2, Lane());
		Hold(s, 130);
		Assert.Equal(0, Lane());
		s = Play("Level1_Quest1", Powersource.PowerbyFreeMovement);
		// Free movement takes the lane from the mouse before the press and keeps it for the next
		// throw.
		s.Execute("axis Mouse Y 1");
		s.Execute("frames 10");
		Hold(s, 1);
		Assert.Equal(2, Lane());
		Hold(s, 1);
		Assert.Equal(2, Lane());
		s = Play("Level1_Quest1", Powersource.PowerbyDragAndFreeMovement);
		// The drag scheme ignores movement before the press and reaches lane 2 from 30 frames of
		// movement while space is held.
		s.Execute("axis Mouse Y 1");
		s.Execute("frames 10");
		Hold(s, 1);
		Assert.Equal(0, Lane());
		Hold(s, 30, 1);
		Assert.Equal(2, Lane());
	}

	[Fact]
	public void ShuffleBagDrawsEachValueAsOftenAsItWasPutIn()
	{
		World.Fresh();
		var bag = new GameObject("Bag").AddComponent<ShuffleBag>();
		// An empty bag yields 0.
		Assert.Equal(0f, bag.GetNumber());
		bag.Add(1f, 0);
		bag.Add(2f, 2);
		var draws = Enumerable.Range(0, 800).Select(_ => bag.GetNumber()).ToList();
		Assert.Equal(800, draws.Count(d => d == 1f || d == 2f));
		// About 600 of the 800 draws, three in four, must be 2.
		Assert.InRange(draws.Count(d => d == 2f), 560, 640);
	}

	[Fact]
	public void BinPositionManagerHandsOutOnlyFreePositions()
	{
		World.Fresh();
		foreach (int i in new[] { 2, 0, 3, 1 }) new GameObject("PossibleBinPos0" + i).AddComponent<PossibleBinPos>();
		var manager = new GameObject("Manager").AddComponent<RandomBinPosManager>();
		// The positions are created out of order, and the manager lists them sorted by name.
		Assert.Equal(new[] { "PossibleBinPos00", "PossibleBinPos01", "PossibleBinPos02", "PossibleBinPos03" }, manager.possibleBinPositions.Select(p => p.name));
		manager.OccupyBinPos(2, 0);
		manager.OccupyBinPos(1, 3);
		// Positions 0 and 3 are taken, so fifty random draws give only 1 and 2, and the linear
		// search from 3 wraps past the taken 0 to 1.
		Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 50).Select(_ => manager.GetNextRandomBinPos(0)).Distinct().OrderBy(i => i));
		Assert.Equal(1, manager.GetNextLinearBinPos(3));
		manager.OccupyBinPos(1, 1);
		manager.OccupyBinPos(2, 2);
		Assert.Equal(0, manager.GetNextRandomBinPos(0));
	}

	[Fact]
	public void EndScreenFollowsTheQuestAndTheStars()
	{
		var s = Play("Level1_Quest12");
		Balls(s, 10, 0);
		s.Execute("wait 1.5");
		// With no stars earned, quest 12 of level 1 is locked and the screen names the 21 stars
		// still needed.
		Assert.Contains("IngameMenuEndResultLocked_menuplane8 \"Still 21 stars needed\"", Engine.Screen());
		// Seven three-star quests give 21 stars, and winning quest 1 on top of them leads to the
		// trophy screen before the usual result.
		s = Play("Level1_Quest1", Powersource.PowerbyHoldAndLoop, Stars(0, Enumerable.Range(1, 7)));
		Balls(s, 3, 0);
		s.Execute("wait 1.5");
		Assert.Equal(MenuSetType.PokalScreen, Find<GUIManager>().GetActualMenu());
		Assert.Contains("\"You won a trophy!\"", Engine.Screen());
		s.Execute("click PokalScreen_button2");
		Assert.Contains("\"Quest complete!\"", Engine.Screen());
		s = Play("Level3_Quest12");
		Balls(s, 15, 0);
		s.Execute("wait 1.5");
		// Winning the last quest of level 3 shows the final screen, whose button leads to the
		// final result with Retry.
		Assert.Contains("\"Congratulations! You beat every level!\"", Engine.Screen());
		s.Execute("click FinalScreen_button1");
		Assert.Equal(MenuSetType.IngameFinalEndResultScreen, Find<GUIManager>().GetActualMenu());
		Assert.Contains("IngameFinalEndResultScreen_button8 \"Retry\"", Engine.Screen());
	}
}
