// The level scenes Level<L>_Quest<Q> (3 levels x 13 quests; quest 13 is the endless game): the
// launcher over its lanes, a bin on each lane with its possible positions, fans with weather
// station and windsock (levels 2 and 3), floor, paper pile, the office dressing and the session
// object with the ingame menus. The quest's XML decides which rules and movements are on. The
// geometry follows the launcher's force formula (LaneDataContainerLinear): a ball thrown on lane i
// falls into bin i, flown as the physics stand-in flies it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const float LaunchY = 1.5f, RimY = 0.6f, SideYaw = 12f, PropYaw = 20f;
		public const int RabbitLevel = 2, RabbitQuest = 6, PlaceableLevel = 1, PlaceableQuest = 8;
		static readonly Vector3 GuiRoot = new Vector3(0, 1.8f, -0.5f);

		// A bin out of play shows as closed: its model stands over the opening.
		static Scenes()
		{
			Engine.ScreenProviders.Add(() => Engine.LiveObjects().Where(g => g.name == "BinModel" && g.transform.localPosition.y > 0).Select(g => Engine.PathOf(g) + " closed"));
		}

		static void RegisterLevel()
		{
			Engine.RegisterScene(@"Level[1-3]_Quest([1-9]|1[0-3])", name =>
			{
				var m = Regex.Match(name, @"Level(\d)_Quest(\d+)");
				BuildLevel(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
			});
		}

		public static float LaneZ(int lane) { return 3f + 1.5f * lane; }

		/// <summary>A throw on a lane, turned by a yaw, flown until the test holds: the launcher's force
		/// formula for its 45 degrees.</summary>
		public static Vector3 Throw(int lane, float yaw, Func<Vector3, Vector3, bool> until, out Vector3 v)
		{
			float distance = LaneZ(lane) / Mathf.Cos(yaw * Mathf.Deg2Rad) + RimY - LaunchY;
			v = Quaternion.Euler(0, yaw, 0) * new Vector3(0, 1, 1).normalized * Mathf.Sqrt(distance * -Physics.gravity.y);
			return Fly(new Vector3(0, LaunchY, 0), ref v, until);
		}
		/// <summary>A body flown as the physics stand-in steps it.</summary>
		static Vector3 Fly(Vector3 p, ref Vector3 v, Func<Vector3, Vector3, bool> until)
		{
			while (!until(p, v)) { v += Physics.gravity * Engine.FrameTime; p += v * Engine.FrameTime; }
			return p;
		}
		/// <summary>Where that throw comes down through a height.</summary>
		public static Vector3 Falling(int lane, float yaw, float y) { Vector3 v; return Throw(lane, yaw, (p, u) => u.y < 0 && p.y <= y, out v); }

		public static void BuildLevel(int level, int quest)
		{
			Transit(level, quest);
			Bootstrap(MenuSetType.HUD);
			DataObject();
			Sounds();
			Music();
			Build.Obj("Main Camera", null, 0, 1.8f, -1.5f).Add<Camera>().tag = "MainCamera";
			Build.Box("Floor03", null, 0, -0.5f, 8).GetComponent<BoxCollider>().size = new Vector3(30, 1, 40);
			Launcher(level + 2);
			var bins = Bins(level + 2);
			if (level > 1) Wind(level);
			LevelProps(level, quest, bins);
			Session(level, quest);
		}

		/// <summary>A level loaded by name while the menus' transit is kept: what a quest button does
		/// before its load (level and quest, and the HUD unless the level's own info box is wanted).</summary>
		static void Transit(int level, int quest)
		{
			var transit = SingletonBootstrap.GetSingletonTransit();
			if (transit == null) return;
			transit.SetLevel(level - 1);
			transit.SetQuest(quest - 1);
			var menu = transit.GetTransitMenu();
			if (menu != MenuSetType.HUD && menu != MenuSetType.InfoBox && menu != MenuSetType.InfoBoxEndless) transit.SetTransitLevel(MenuSetType.HUD);
		}

		/// <summary>The launcher with its lane nodes, power scale, paper ball, stand-in ball and pile.</summary>
		static void Launcher(int lanes)
		{
			var launcher = Build.Obj("BallLauncher", null, 0, LaunchY, 0);
			launcher.transform.rotation = Quaternion.Euler(-25, 0, 90);
			launcher.Add<MeshRenderer>(r => r.sharedMaterial = Build.Mat("PowerArrow"));
			LinearLanes(launcher, lanes);
			launcher.Add<BallLauncher>(b => b.goPaperBallPrefab = Ball("PaperBall"));
			var standin = Build.Obj("PaperballStandin", null, 0.3f, 1.3f, 0.2f);
			standin.tag = "PaperballStandin";
			standin.Add<MeshRenderer>();
			standin.Add<Animation>(a => a.clip = Build.Clip("StandinWobble", 1f, WrapMode.Loop));
			var pile = Build.Obj("PaperPile", null, 0.8f, 0.9f, 0.2f);
			var inPile = new List<GameObject>();
			for (int i = 1; i <= 20; i++) { var b = Build.Obj("PileBall" + i.ToString("00"), pile); b.Add<MeshRenderer>(); inPile.Add(b); }
			pile.Add<PaperPile>(p => p.objectsInPile = inPile);
		}

		/// <summary>A launcher's lanes: their nodes on the bins' rim line, the power scale and the aim.</summary>
		static void LinearLanes(GameObject launcher, int lanes)
		{
			var root = Build.Obj("Lanes");
			for (int i = 0; i < lanes; i++) Build.Obj("LaneNode0" + i, root, 0, RimY, LaneZ(i)).Add<LaneNode>();
			var scale = Build.Obj("PowerScale", null, 0.6f, 1.2f, 0.2f);
			launcher.Add<LaneDataContainerLinear>(l => l.arrHitPoint = new List<Transform>());
			launcher.Add<PlaceArrowScaleLines>(p =>
			{
				p.bottom = Build.Obj("ScaleBottom", scale).transform;
				p.top = Build.Obj("ScaleTop", scale, 0, 0, 1).transform;
				p.scaleLinePrefab = Build.Prefab(() => { var l = Build.Obj("ScaleLine"); l.Add<MeshRenderer>(); return l; });
			});
			launcher.Add<Aim_MouseMovement>();
		}

		static GameObject Ball(string name)
		{
			return Build.Prefab(() =>
			{
				var b = Build.Obj(name);
				b.tag = "paperball";
				b.Add<MeshRenderer>();
				b.Add<SphereCollider>(c => c.radius = 0.1f);
				b.Add<Rigidbody>();
				return b.Add<PaperBall>().gameObject;
			});
		}

		/// <summary>A bin on each lane, the possible bin positions and their manager.</summary>
		static List<GameObject> Bins(int lanes)
		{
			var positions = Build.Obj("BinPositions");
			int index = 0;
			foreach (float side in new[] { 0f, -1f, 1f })
				for (int i = 0; i < lanes; i++)
					Build.Obj("PossibleBinPos" + (index++).ToString("00"), positions).Add<PossibleBinPos>().transform.position = Falling(i, side * SideYaw, RimY / 2) - new Vector3(0, RimY / 2, 0);
			Build.Obj("RandomBinPosManager").Add<RandomBinPosManager>(r => r.delayToSwitchPos = 3f);
			var bins = new List<GameObject>();
			for (int i = 0; i < lanes; i++)
			{
				var spot = Falling(i, 0, RimY / 2);
				bins.Add(Bin("Bin0" + i, spot.x, spot.z).Add<MoveToRandomPos>(m => { m.newPosNbr = i; m.moveTime = 3f; }).gameObject);
			}
			return bins;
		}

		/// <summary>A bin: a trigger from the floor to the rim, its score texts and a solid model that
		/// stands up over the opening (out of play) and falls down under the floor (in play).</summary>
		static GameObject Bin(string name, float x, float z)
		{
			Func<string, GameObject> text = n => Build.Prefab(() =>
			{
				var root = Build.Obj(n);
				Build.Text("ScoreText", root, "+1", 0, 1).Add<Animation>(a => a.clip = Build.Clip("ScorePop", 0.5f));
				return root;
			});
			var bin = Build.Obj(name, null, x, 0, z);
			bin.Add<BoxCollider>(c => { c.isTrigger = true; c.center = new Vector3(0, RimY / 2, 0); c.size = new Vector3(0.8f, RimY, 0.8f); });
			bin.Add<TriggerZone>(t => { t.TextEffectPrefabNormal = text("ScoreTextNormal"); t.TextEffectPrefabEndless = text("ScoreTextEndless"); t.EventToReport = GameEvent.Hit; });
			var model = Build.Obj("BinModel", bin, 0, -0.1f, 0);
			model.Add<MeshRenderer>();
			model.Add<BoxCollider>(c => c.size = new Vector3(0.8f, 0.1f, 0.8f));
			var standUp = Build.Clip("BinStandUp", 0.25f, WrapMode.ClampForever);
			standUp.localPosition = new Vector3(0, RimY + 0.05f, 0);
			var fallDown = Build.Clip("BinFallDown", 0.25f, WrapMode.ClampForever);
			fallDown.localPosition = model.transform.localPosition;
			model.Add<Animation>(a => a.clips = new[] { standUp, fallDown });
			return bin;
		}

		/// <summary>Two fans blowing across the lanes (each on its own stand: the manager fades a fan's
		/// stand), their emitters and wind particles, the weather station and the windsock.</summary>
		static void Wind(int level)
		{
			var windParticle = Build.Prefab(() => { var p = Build.Obj("WindParticle"); p.Add<WindParticle>(); return p; });
			foreach (int side in new[] { -1, 1 })
			{
				var stand = Build.Obj(side < 0 ? "FanLeftStand" : "FanRightStand", null, side * 3.5f, 1.5f, 5f);
				var fan = Build.Obj(side < 0 ? "FanLeft" : "FanRight", stand);
				fan.transform.rotation = Quaternion.Euler(0, 0, side * 90);
				fan.Add<MeshRenderer>(r => r.sharedMaterial = Build.Mat("Fan"));
				fan.Add<InterpolateTransform>(t => { t.v3GoalRotationAxis_AbsoluteLocal = Vector3.up; t.fGoalRotation = 360; t.bAmILooping = true; });
				fan.Add<Ventilator_Push>();
				var emitter = Build.Obj("FanEmitter", fan);
				emitter.Add<ParticleEmitter>();
				emitter.Add<OrientParticleEmitDirection>();
				var wind = Build.Obj("WindParticles", stand);
				wind.transform.rotation = Quaternion.Euler(0, -side * 90, 0);
				wind.Add<WindParticleEmitter>(w => { w.windParticlePrefab = windParticle; w.delayMin = 0.3f; w.delayMax = 0.6f; w.particleLifetime = 2f; });
			}
			var station = Build.Obj("Weatherstation", null, -2f, 2.5f, 2f);
			station.Add<MeshRenderer>();
			station.Add<LookUp>();
			station.Add<Weatherstation>(w =>
			{
				w.windStrengthText = Build.Text("WindStrength", station, "0", 0, 0.3f).GetComponent<TextMesh>();
				w.windDirectionArrow = Build.Box("WindArrow", station).transform;
			});
			var sock = Build.Obj("Windsock", null, 2f, 2.5f, 2f);
			sock.Add<MeshRenderer>();
			sock.Add<Animation>(a => a.clips = new[] { Build.Clip("idle", 1f, WrapMode.Loop), Build.Clip("wind", 1f, WrapMode.Loop) });
			sock.Add<AnimationBlend>(a => a.maxWindStrength = 3f);
			var pole = Build.Obj("WindsockPole", sock, 0, -0.5f, 0);
			pole.Add<MeshRenderer>();
			pole.Add<LockRotation>();
		}

		/// <summary>The fan powers of a level for the manager's shuffle bag: 0, 1, 2 (level 2) or 1, 2, 3 (level 3), the weakest twice.</summary>
		static List<VentilatorManager.fPowerShuffleValue> FanPowers(int level)
		{
			var list = new List<VentilatorManager.fPowerShuffleValue>();
			for (int i = 0; level > 1 && i < 3; i++) list.Add(new VentilatorManager.fPowerShuffleValue { Size = i == 0 ? 1 : 0, Value = i + level - 2 });
			return list;
		}

		/// <summary>The quest's own parts (RabbitHole, placeable balls) and the office dressing, which
		/// a PrefabPlacer puts in.</summary>
		static void LevelProps(int level, int quest, List<GameObject> bins)
		{
			if (level == RabbitLevel && quest == RabbitQuest) Build.Obj("RabbitHole").Add<RabbitHole>(r => { r.bins = bins; r.intervalSeconds = 3f; });
			if (level == PlaceableLevel && quest == PlaceableQuest) Placeable();
			var props = Build.Prefab(() =>
			{
				var root = Build.Obj("OfficeProps");
				Prop<AnimatedObject>("Phone", root, new Vector3(-2f, 0.8f, 1.5f), false, "Ring");
				Prop<AnimatedObjectWhenPaperballTriggers>("Plant", root, Falling(0, -PropYaw, 1f), true, "Shake");
				Prop<AnimatedObjectWhenPaperballHits>("Monitor", root, Falling(2, -PropYaw, 1f), false, "Wobble");
				var lamp = Build.Obj("DeskLamp", root);
				lamp.transform.position = Falling(1, PropYaw, 1f) + new Vector3(0, -0.4f, 0);
				lamp.Add<Animation>(a => a.clip = Build.Clip("Swing", 1f));
				Prop<AnimatedParentWhenPaperballHits>("LampShade", lamp, Falling(1, PropYaw, 1f), false, null);
				var folder = Prop<StopAllMovement>("FallingFolder", root, Falling(1, -PropYaw, 1f), false, null);
				folder.GetComponent<StopAllMovement>().tagToIgnore = "paperball";
				folder.Add<Rigidbody>(r => r.useGravity = false);
				folder.Add<Sleep>();
				var stapler = Prop<Sleep>("Stapler", root, Falling(0, PropYaw, 1f), false, null);
				stapler.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
				stapler.Add<Rigidbody>(r => r.useGravity = false);
				stapler.Add<RespawnAtInitialPos>(r => { r.prefab = stapler; r.initialPos = stapler.transform.position; });
				Build.Obj("Cable", root).Add<CableCreator>(c => c.pointArray = new[] { new Vector3(-3, 0, 1), new Vector3(-3, 0, 5), new Vector3(-2, 0, 9) });
				Build.Box("WallClock", root, 0, 3f, 14f).Add<SameScaleOverDistance>();
				Build.Box("Drawer", root, 2f, 0.5f, 1.5f).Add<MoveTo>(m => m.v3Goal = new Vector3(2f, 0.5f, 1.2f));
				var chair = Build.Obj("OfficeChair", root, -3f, 0.5f, 3f);
				chair.Add<MeshRenderer>();
				chair.Add<MoveToLoop>(m => { m.bActive = true; m.isLooping = true; m.v3Start = new Vector3(-3f, 0.5f, 3f); m.v3Goal = new Vector3(-3f, 0.5f, 4.5f); m.fSpeed = 0.5f; });
				Build.Obj("CoffeeSteam", root, -2f, 0.9f, 1.2f).Add<ParticleEmitter>().gameObject.Add<DestroyParticleAfterEmittime>();
				var ceilingFan = Build.Obj("CeilingFan", root, 0, 4f, 4f);
				ceilingFan.Add<MeshRenderer>();
				ceilingFan.Add<InterpolateTransform>(t => { t.v3GoalRotationAxis_AbsoluteLocal = Vector3.up; t.fGoalRotation = 360; t.fRotationSpeed = 90; t.bAmILooping = true; t.bActive = true; });
				var flag = Build.Obj("DeskFlag", root, 2f, 0.9f, 1.2f);
				flag.Add<MeshRenderer>();
				flag.Add<Animation>(a => a.clips = new[] { Build.Clip("FlagIdle", 1f, WrapMode.Loop), Build.Clip("FlagWave", 1f, WrapMode.Loop) });
				flag.Add<tAnimBlendTest>(t => { t.baseClip = flag.animation.clips[0]; t.clipToBlendOverWith = flag.animation.clips[1]; t.power = 0.5f; });
				var trophies = new List<GameObject> { null };
				foreach (var n in new[] { "TrophyBronze", "TrophySilver", "TrophyGold" })
					trophies.Add(Build.Prefab(() => { var t = Build.Obj(n); t.Add<MeshRenderer>(); return t; }));
				Build.Obj("TrophyShelf", root, -3f, 2f, 8f).Add<SwitchCaseByValue>(s => { s.objectsForCases = trophies; s.limitForCases = new List<int> { 0, 24, 58, 108 }; });
				return root;
			});
			Build.Obj("PrefabPlacer").Add<PrefabPlacer>(p => p.defaultPrefab = props);
		}

		/// <summary>A visible dressing object with an animation, a solid or trigger box and its script.</summary>
		static GameObject Prop<T>(string name, GameObject parent, Vector3 at, bool trigger, string clip) where T : Component
		{
			var go = Build.Box(name, parent);
			go.transform.position = at;
			go.GetComponent<BoxCollider>().isTrigger = trigger;
			go.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
			if (clip != null) go.Add<Animation>(a => a.clip = Build.Clip(clip, 1f));
			go.Add<T>();
			return go;
		}

		/// <summary>Placeable balls: the spawner holds its ball on the path of lane 2 turned right; the
		/// thrown ball knocks it on into a TriggerForce that tosses it into its own bin, and falls itself
		/// into the catcher (TriggerRemoveActiveState) that lets the spawner make the next ball.</summary>
		static void Placeable()
		{
			Vector3 v;
			var at = Throw(2, PropYaw, (p, u) => u.y < 0 && p.y <= 1.6f, out v);
			var spawner = Build.Obj("PlaceableBallSpawner");
			spawner.transform.position = at;
			spawner.tag = "placeablespawn";
			var anim = Build.Obj("PlaceableBallAnim", spawner);
			anim.Add<MeshRenderer>();
			anim.Add<Animation>(a => a.clip = Build.Clip("PlaceableGlow", 1f));
			spawner.Add<PlaceableBallSpawner>(s => s.paperBallPrefab = Ball("PlaceableBall"));
			var shelf = Build.Obj("PlaceableShelf", null, at.x, 0, at.z);
			Build.Obj("PlaceableCatcher", shelf, 0, (at.y - 0.15f) / 2, 0).Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(1f, at.y - 0.15f, 1f); }).gameObject.Add<TriggerRemoveActiveState>();
			var ramp = at + v.normalized * 0.8f;
			var push = new Vector3(1.5f, 3f, 0);
			Build.Obj("PlaceableRamp", null, ramp.x, ramp.y, ramp.z).Add<BoxCollider>(c => { c.isTrigger = true; c.size = Vector3.one * 0.6f; }).gameObject
				.Add<TriggerForce>(t => { t.bMakeObjectStopBeforAddingForce = true; t.force = push; t.forceMode = ForceMode.VelocityChange; });
			var tossed = push;
			var land = Fly(at + v.normalized * 0.3f, ref tossed, (p, u) => u.y < 0 && p.y <= RimY / 2);
			Bin("PlaceableBin", land.x, land.z);
		}

		/// <summary>The session object (SessionManager and its helpers, the GUIManager with the ingame
		/// menus as prefabs), the countdown and the score popup that flies to the display.</summary>
		static void Session(int level, int quest)
		{
			var countdown = Build.Text("Countdown", null, "3 2 1", 0, 2.2f, 1f);
			countdown.tag = "Countdown";
			countdown.Add<Animation>(a => a.clips = new[] { Build.Clip("Countdown", 3f) });
			countdown.Add<AnimationManager>();
			var popup = Build.Prefab(() => Build.Text("ScorePopup", null, "").Add<MovePointsToDisplay>(m => m._endPoint = GuiRoot + new Vector3(-1.2f, 0.9f, 0)).gameObject);
			var session = Build.Obj("SessionManager");
			session.Add<SessionPlayerData>();
			session.Add<ConditionChecker>();
			session.Add<VentilatorManager>(v => v.shuffleValues = FanPowers(level));
			session.Add<CreateEmitterAtPoint>();
			session.Add<PaperballManager>();
			Overlays(GameObject.FindWithTag("MainCamera"));
			session.Add<GUIManager>(g =>
			{
				g.bActive = true;
				g.GuiMenuToStartFrom = MenuSetType.HUD;
				g.IngameMenuHUD = Hud();
				g.IngameMenuLoadingScreen = Menu(MenuSetType.LoadingScreen, (m, parts) => Label(m, parts, "Loading", "MENU_LOADING", 0, 0));
				if (quest == 13)
				{
					g.IngameMenuInfoEndless = Info(MenuSetType.InfoBoxEndless);
					g.IngameMenuPauseEndless = Pause(MenuSetType.IngameMenuPauseEndless);
					Endless(g);
					return;
				}
				g.IngameMenuInfo = Info(MenuSetType.InfoBox);
				g.IngameMenuPause = Pause(MenuSetType.IngameMenuPause);
				g.IngameMenuResult = Result(MenuSetType.IngameMenuEndResult, true, level, 0);
				g.IngameMenuResultLocked = Result(MenuSetType.IngameMenuEndResultLocked, false, level, level == 1 ? 24 : 58);
				g.IngameMenuResultInFinalCase = Result(MenuSetType.IngameFinalEndResultScreen, false, level, 0);
				g.IngameMenuPokal = Menu(MenuSetType.PokalScreen, (m, parts) =>
				{
					Label(m, parts, "TrophyTitle", "MENU_TROPHY", 0, 0.6f);
					var trophy = Build.Obj("Trophy", m);
					trophy.Add<MeshFilter>();
					trophy.Add<MeshRenderer>();
					trophy.Gui<Info3DPlaneSwitchcase>(c => { c.bUsedForPokale = true; c.pointsForCases = new List<int>(); c.materialsForCases = new List<Material> { Build.Mat("NoTrophy"), Build.Mat("Bronze"), Build.Mat("Silver"), Build.Mat("Gold") }; });
					parts.Add(trophy);
					Button(m, parts, "Next", "MENU_NEXT", ButtonEvent.PlayNextLevel, "", -0.6f);
				});
				g.IngameMenuFinalScreen = Menu(MenuSetType.FinalScreen, (m, parts) =>
				{
					Label(m, parts, "FinalTitle", "MENU_FINAL", 0, 0.6f);
					Button(m, parts, "Next", "MENU_NEXT", ButtonEvent.PlayNextLevel, "", -0.6f);
				});
			});
			session.Add<SessionManager>(s => s.TextEffectPrefab = popup);
		}

		/// <summary>The HUD: hits still needed, balls left, time, level and the time bar.</summary>
		static GameObject Hud()
		{
			return Menu(MenuSetType.HUD, (m, parts) =>
			{
				Text(m, parts, "HitsToGo", InfoTextType.SessionScore, -1.2f, 0.9f);
				Text(m, parts, "BallsLeft", InfoTextType.ShotsLeft, -0.4f, 0.9f);
				var time = Text(m, parts, "Time", InfoTextType.SessionTime, 0.4f, 0.9f).GetComponent<Info3DText>();
				time.defaultMaterialRef = Build.Mat("HudText");
				time.redMaterialRef = Build.Mat("HudTextRed");
				Text(m, parts, "Level", InfoTextType.Levelname, 1.2f, 0.9f);
				var bar = Build.Obj("TimeBar", m, 0, 0.75f, 0);
				bar.Add<MeshRenderer>();
				bar.Gui<Info3DLerpScale>();
				parts.Add(bar);
				var fill = Build.Obj("TimeFill", m, 0, 0.75f, 0.01f);
				fill.Add<MeshRenderer>().material = Build.Mat("TimeFill");
				fill.Gui<Info3DLerpMat>();
				parts.Add(fill);
			});
		}

		static GameObject Info(MenuSetType type)
		{
			return Menu(type, (m, parts) =>
			{
				Label(m, parts, "QuestText", null, 0, 0.4f).GetComponent<BaseGUIObject>().idType = typeOfStringID.questdescription;
				Button(m, parts, "Start", "MENU_START", ButtonEvent.TriggerGameEvent, "StartGame", -0.4f);
			});
		}

		static GameObject Pause(MenuSetType type)
		{
			return Menu(type, (m, parts) =>
			{
				Label(m, parts, "PauseTitle", "MENU_PAUSE", 0, 0.6f);
				Label(m, parts, "QuestText", null, 0, 0.3f).GetComponent<BaseGUIObject>().idType = typeOfStringID.questdescription;
				Button(m, parts, "Resume", "MENU_RESUME", ButtonEvent.TriggerGameEvent, "Esc", -0.2f);
				Button(m, parts, "Retry", "MENU_RETRY", ButtonEvent.PlayLevel, "", -0.4f);
				Button(m, parts, "Exit", "MENU_EXIT", ButtonEvent.PlayLevel, "MainMenuTest", -0.6f).GetComponent<Click3DButton_DoEvent>().transitMenueType = type == MenuSetType.IngameMenuPauseEndless ? MenuSetType.LevelMenuEndless : MenuSetType.QuestMenu;
			});
		}

		/// <summary>A result screen: won or lost, hits, time and aim, a star for each condition won,
		/// the stars still needed when the next level stays locked, next, retry and exit.</summary>
		static GameObject Result(MenuSetType type, bool next, int level, int starsToUnlock)
		{
			return Menu(type, (m, parts) =>
			{
				Plane(m, parts, "WonTitle", InfoBooleanShowType.SessionScore, false, Label(m, null, "Won", "MENU_WON", 0, 0.7f));
				Plane(m, parts, "LostTitle", InfoBooleanShowType.SessionScore, true, Label(m, null, "Lost", "MENU_LOST", 0, 0.7f));
				Text(m, parts, "Hits", InfoTextType.EndSessionScore, -0.6f, 0.4f);
				Text(m, parts, "TimeTaken", InfoTextType.EndSessionTime, 0, 0.4f);
				Text(m, parts, "Aim", InfoTextType.EndSessionAim, 0.6f, 0.4f);
				int i = 0;
				foreach (var star in new[] { InfoBooleanShowType.SessionScore, InfoBooleanShowType.SessionTime, InfoBooleanShowType.SessionAim })
				{
					var full = Build.Obj(star.ToString().Replace("Session", "") + "Star", m, -0.6f + 0.6f * i++, 0.15f, 0);
					full.Add<MeshRenderer>();
					full.Gui<BaseGUIObject>();
					Plane(m, parts, "Star", star, false, full).Add<Animation>().gameObject.Add<AnimationManager>().GetComponent<Info3DPlaneBoolean>().bUsesSound = true;
				}
				if (starsToUnlock > 0)
				{
					var still = Text(m, parts, "StillNeeded", InfoTextType.StarsToUnlockLevel, 0, -0.1f).GetComponent<Info3DText>();
					still.levelToCheckStars = level;
					still.starsNeededToUnlock = starsToUnlock;
					still.idType = typeOfStringID.normal;
					still.localizationStringID = "CAREERMM_STILL";
				}
				if (next) Button(m, parts, "Next", "MENU_NEXT", ButtonEvent.PlayNextLevel, "", -0.3f);
				Button(m, parts, "Retry", "MENU_RETRY", ButtonEvent.PlayLevel, "", -0.5f);
				Button(m, parts, "Exit", "MENU_EXIT", ButtonEvent.PlayLevel, "MainMenuTest", -0.7f).GetComponent<Click3DButton_DoEvent>().transitMenueType = MenuSetType.QuestMenu;
			});
		}

		/// <summary>The endless game's menus and its online highscores: the result (hits, the player's
		/// places, name entry, the list), the name box (the typed name, its error, send and close) and
		/// the online top ten with the player's place marked.</summary>
		static void Endless(GUIManager g)
		{
			OnlineHighscores();
			g.IngameMenuResultEndless = Menu(MenuSetType.IngameMenuEndResult, (m, parts) =>
			{
				Label(m, parts, "Title", "MENU_ENDLESS", 0, 0.7f);
				Text(m, parts, "Hits", InfoTextType.EndSessionScore, 0, 0.5f);
				OnlineText(m, parts, "Places", InfoHighscoreOnlineType.Placement, 0, 0.3f);
				OnlineText(m, parts, "Connection", InfoHighscoreOnlineType.IsOnline, 0, 0.2f);
				Button(m, parts, "EnterName", "MENU_ENTERNAME", ButtonEvent.EnterName, "", 0);
				var list = Build.Text("Highscores", m, "", 0, -0.2f);
				list.Add<BoxCollider>(c => c.size = new Vector3(0.8f, 0.15f, 0.1f));
				list.Add<Animation>();
				list.Gui<Click3DButton_ChangeMenu>(c => { c.idType = typeOfStringID.normal; c.localizationStringID = "MENU_HIGHSCORE"; c.MenuToGoTo = MenuSetType.HighScoreMenuIngame; });
				parts.Add(list);
				EndlessExits(m, parts);
			});
			g.IngameMenuModalEnterName = Menu(MenuSetType.ModalBoxEnterName, (m, parts) =>
			{
				Label(m, parts, "Title", "MENU_ENTERNAME", 0, 0.3f);
				Text(m, parts, "Name", InfoTextType.SessionmanagerUserNameEnter, 0, 0.15f);
				OnlineText(m, parts, "Error", InfoHighscoreOnlineType.DisplayErrorText, 0, 0);
				Button(m, parts, "Send", "MENU_SEND", ButtonEvent.SendName, "", -0.2f);
				Button(m, parts, "Close", "MENU_BACK", ButtonEvent.ExitFromEnterName, "", -0.35f);
			});
			g.IngameMenuHighscoreEndless = Menu(MenuSetType.HighScoreMenuIngame, (m, parts) =>
			{
				Label(m, parts, "Title", "MENU_HIGHSCORE", 0, 0.9f);
				OnlineView(m, parts, 0, 0.75f, true);
				EndlessExits(m, parts);
			});
		}

		static void EndlessExits(GameObject m, List<GameObject> parts)
		{
			Button(m, parts, "Retry", "MENU_RETRY", ButtonEvent.PlayLevel, "", -0.8f);
			Button(m, parts, "Exit", "MENU_EXIT", ButtonEvent.PlayLevel, "MainMenuTest", -0.95f).GetComponent<Click3DButton_DoEvent>().transitMenueType = MenuSetType.LevelMenuEndless;
		}

		/// <summary>The online highscores of a scene: HighscoreOnline (at the host's --highscore-url) and its manager.</summary>
		public static void OnlineHighscores()
		{
			var go = Build.Obj("HighscoreOnline");
			session.ApplyHighscoreUrl(go.Add<HighscoreOnline>());
			go.Add<HighscoreOnlineManager>();
		}

		/// <summary>The online top ten (main menu and game): the connection line and mark, the
		/// difficulty set by level or cycled, the day cycled and ten rows of place, name and hits; in the
		/// menu the error line (no connection), in the game the mark of the player's place and the
		/// player's places (the name box shows the game's errors).</summary>
		public static void OnlineView(GameObject m, List<GameObject> parts, float x, float y, bool ingame)
		{
			OnlineText(m, parts, "Connection", InfoHighscoreOnlineType.IsOnline, x, y);
			OnlineMark(m, parts, "Online", "Offline", InfoHighscoreOnlineBooleanType.IsOnline, x + 0.9f, y);
			ViewButton(m, parts, "<", ButtonEvent.CycleHighscoreDifficulty, "-1", x - 0.9f, y - 0.12f);
			for (int d = 1; d <= 3; d++)
			{
				ViewButton(m, parts, "MENU_LEVEL" + d, ButtonEvent.SetHighscoreDifficulty, d.ToString(), x + 0.5f * d - 1f, y - 0.12f);
				OnlineMark(m, parts, "Chosen", "NotChosen", InfoHighscoreOnlineBooleanType.Difficulty, x + 0.5f * d - 1f, y - 0.2f).highscoreDifficultyType = (HighscoreDifficulty)(d - 1);
			}
			ViewButton(m, parts, ">", ButtonEvent.CycleHighscoreDifficulty, "1", x + 0.9f, y - 0.12f);
			ViewButton(m, parts, "<", ButtonEvent.CycleHighscoreTime, "-1", x - 0.9f, y - 0.3f);
			OnlineText(m, parts, "Day", InfoHighscoreOnlineType.TimeOfSave, x, y - 0.3f);
			ViewButton(m, parts, ">", ButtonEvent.CycleHighscoreTime, "1", x + 0.9f, y - 0.3f);
			if (!ingame) OnlineText(m, parts, "Error", InfoHighscoreOnlineType.DisplayErrorText, x, y - 0.4f);
			for (int i = 0; i < 10; i++)
			{
				float row = y - 0.5f - 0.1f * i;
				if (ingame) OnlineMark(m, parts, "YourPlace", "NotYourPlace", InfoHighscoreOnlineBooleanType.IsThisPlace, x - 0.9f, row).index = i;
				OnlineText(m, parts, "Place", InfoHighscoreOnlineType.Highscore, x - 0.6f, row, i, InfoTextHighscoreType.Index);
				OnlineText(m, parts, "Name", InfoHighscoreOnlineType.Highscore, x, row, i, InfoTextHighscoreType.Name);
				OnlineText(m, parts, "Hits", InfoHighscoreOnlineType.Highscore, x + 0.6f, row, i, InfoTextHighscoreType.Highscore);
			}
			if (ingame) OnlineText(m, parts, "Places", InfoHighscoreOnlineType.Placement, x, y - 1.5f);
		}

		/// <summary>A button of the view: a level's name, or an arrow (the same in every language).</summary>
		static void ViewButton(GameObject m, List<GameObject> parts, string id, ButtonEvent action, string value, float x, float y)
		{
			var go = Button(m, parts, id, id, action, value, y);
			go.transform.localPosition = new Vector3(x, y, 0);
			if (id.Length > 1) return;
			go.GetComponent<TextMesh>().text = id;
			go.GetComponent<Click3DButton_DoEvent>().idType = typeOfStringID.none;
		}

		static InfoHighscoreOnline OnlineText(GameObject m, List<GameObject> parts, string name, InfoHighscoreOnlineType info, float x, float y, int index = 0, InfoTextHighscoreType column = InfoTextHighscoreType.Index)
		{
			var go = Build.Text(name, m, "", x, y);
			parts.Add(go);
			return go.Gui<InfoHighscoreOnline>(t => { t.infoToShowOnline = info; t.infoToShow = column; t.index = index; });
		}

		/// <summary>A mark whose material tells a yes or no of the online highscores.</summary>
		static InfoHighscoreOnlineBoolean OnlineMark(GameObject m, List<GameObject> parts, string yes, string no, InfoHighscoreOnlineBooleanType info, float x, float y)
		{
			var go = Build.Obj(yes + "Mark", m, x, y);
			go.Add<MeshRenderer>();
			parts.Add(go);
			return go.Gui<InfoHighscoreOnlineBoolean>(b => { b.infoToShow = info; b.positiveMaterial = Build.Mat(yes); b.negativeMaterial = Build.Mat(no); });
		}

		/// <summary>A menu prefab: a GUIMenu of that type holding the parts the fill makes.</summary>
		static GameObject Menu(MenuSetType type, Action<GameObject, List<GameObject>> fill)
		{
			return Build.Prefab(() =>
			{
				var menu = Build.Obj(type.ToString(), null, GuiRoot.x, GuiRoot.y, GuiRoot.z);
				var parts = new List<GameObject>();
				fill(menu, parts);
				menu.Add<GUIMenu>(g => { g.MenuType = type; g.bFades = false; g.menuParts = parts; });
				return menu;
			});
		}

		/// <summary>A menu element as the scene file gives it: its part list is there, empty.</summary>
		static T Gui<T>(this GameObject go, Action<T> init = null) where T : BaseGUIObject
		{
			return go.Add<T>(c => { c.menuParts = new List<GameObject>(); init?.Invoke(c); });
		}

		static GameObject Label(GameObject menu, List<GameObject> parts, string name, string id, float x, float y)
		{
			var go = Build.Text(name, menu, "", x, y);
			go.Gui<BaseGUIObject>(g => { g.idType = typeOfStringID.normal; g.localizationStringID = id; });
			parts?.Add(go);
			return go;
		}

		static GameObject Text(GameObject menu, List<GameObject> parts, string name, InfoTextType info, float x, float y)
		{
			var go = Build.Text(name, menu, "", x, y);
			go.Gui<Info3DText>(t => { t.infoToShow = info; t.bAlwaysUpdateWhenActive = true; });
			parts.Add(go);
			return go;
		}

		/// <summary>A plane that shows its child only when the condition is won (or, inverted, lost).</summary>
		static GameObject Plane(GameObject menu, List<GameObject> parts, string name, InfoBooleanShowType info, bool inverse, GameObject child)
		{
			var go = Build.Obj(name, menu, child.transform.localPosition.x, child.transform.localPosition.y, 0);
			child.transform.parent = go.transform;
			go.Gui<Info3DPlaneBoolean>(b => { b.infoToShow = info; b.bUsesDelay = false; b.bDeactivatesChildrenIfNegative = true; b.inverseChildrenActivation = inverse; b.menuParts.Add(child); });
			parts.Add(go);
			return go;
		}

		static GameObject Button(GameObject menu, List<GameObject> parts, string name, string id, ButtonEvent action, string value, float y)
		{
			var go = Build.Text(name, menu, "", 0, y);
			go.Add<BoxCollider>(c => c.size = new Vector3(0.8f, 0.15f, 0.1f));
			go.Add<Animation>();
			go.Gui<Click3DButton_DoEvent>(b => { b.idType = typeOfStringID.normal; b.localizationStringID = id; b.beEventToDo = action; b.strgEventValue = value; b.transitMenueType = MenuSetType.HUD; });
			parts.Add(go);
			return go;
		}
	}
}
