// The older test range: a fan (Ventilator) whose side and strength are rerolled on `b`, on a hit and
// on a ball out; a bin (TargetVolume) that scores by that strength; an out zone on the floor around
// it; and one of the three older launchers, each throwing on Space or the mouse button, so each
// has its own variant: WindRange (PaperBallEmitterRadial), WindRangeAim (PaperBall_Aim_Emitter_Linear)
// and WindRangeDrag (PaperBall_MouseDrag_Emitter_Linear). The range shows the FPS and polygon
// overlays. Also Helpers: the helpers that nothing in the game starts.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		const float BinY = 0.7f;

		static void RegisterWindRange()
		{
			RegisterHelpers();
			Engine.RegisterScene("WindRange(Aim|Drag)?", name =>
			{
				var camera = Build.Obj("Main Camera", null, 0, 2f, -2f);
				camera.tag = "MainCamera";
				camera.Add<Camera>();
				camera.Add<HUDFPS>();
				camera.Add<polycount>();
				Model(Build.Box("Floor", null, 0, -0.5f, 5)).GetComponent<BoxCollider>().size = new Vector3(20, 1, 30);
				var fan = Model(Build.Obj("Ventilator", null, -3f, 1.2f, 3f));
				fan.Add<MeshRenderer>();
				fan.Add<Ventilator>(v => { v.fRotationSpeed = 100; v.v3TurningDirection = new Vector3(0, 0, 10); });
				Build.Obj("OutZone", null, 0, 0.2f, 5).Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(20, 0.4f, 30); }).gameObject.Add<OutZone>(o => o.ventilator = fan);
				// The older launchers throw along their right, 70 degrees up, as fast as the lane container
				// works out for a lane: lane 0 falls into the bin.
				Vector3 v = Quaternion.Euler(20, 0, 90) * Vector3.right * RangeSpeed(LaneZ(0));
				var spot = Fly(new Vector3(0, LaunchY, 0), ref v, (p, u) => u.y < 0 && p.y <= BinY);
				var bin = Build.Obj("PaperBin", null, spot.x, 0, spot.z);
				Model(Build.Box("BinBottom", bin, 0, 0.45f, 0)).GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.1f, 0.8f);
				Build.Obj("TargetVolume", bin, 0, BinY, 0).Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(0.8f, 0.4f, 0.8f); }).gameObject.Add<TargetVolume>(t => t.ventilator = fan);
				var ball = Build.Prefab(() =>
				{
					var b = Build.Obj("PaperBall");
					b.tag = "paperball";
					b.Add<MeshRenderer>();
					b.Add<SphereCollider>(c => c.radius = 0.1f);
					return b.Add<Rigidbody>().gameObject;
				});
				var launcher = Model(Build.Obj("Launcher", null, 0, LaunchY, 0));
				launcher.Add<MeshRenderer>();
				if (name == "WindRange")
				{
					// The rings fall short of the bin, into it and beyond it.
					launcher.transform.rotation = Quaternion.Euler(20, 0, 90);
					float[] rings = { LaneZ(0) - 1.5f, LaneZ(0), LaneZ(1) };
					launcher.Add<LaneDataContainerRadial>(l => { l.maxLaunchForce = System.Array.ConvertAll(rings, z => RangeSpeed(z) / Time.fixedDeltaTime); l.radiusGizmos = rings; });
					launcher.Add<PaperBallEmitterRadial>(e => e.paperBallPrefab = ball);
					return;
				}
				// Lane 0 falls into the bin, lane 1 beyond it.
				// Aim_MouseMovement turns it 45 degrees up at its start, and the drag launcher's reset of it
				// turns it back.
				launcher.transform.rotation = Quaternion.Euler(name == "WindRangeAim" ? -25 : 20, 0, 90);
				LinearLanes(launcher, 2);
				if (name == "WindRangeAim") launcher.Add<PaperBall_Aim_Emitter_Linear>(e => { e.bActive = true; e.goPaperBallPrefab = ball; });
				else launcher.Add<PaperBall_MouseDrag_Emitter_Linear>(e => { e.bActive = true; e.goPaperBallPrefab = ball; });
			});
		}

		/// <summary>Helpers that nothing in the game starts: a text file written by SaveData (the host's
		/// `savedata` command) and read back by LoadData at the scene's start, a SkillshotManager, the
		/// online highscore test and the victory conditions on a session's ConditionChecker.</summary>
		static void RegisterHelpers()
		{
			Engine.RegisterScene("Helpers", name =>
			{
				Bootstrap(MenuSetType.None);
				DataObject();
				var file = Build.Obj("DataFile");
				file.Add<SaveData>();
				file.Add<LoadData>();
				Build.Obj("SkillshotManager").Add<SkillshotManager>(s => s.lsSkillshotToAchieve = new List<string> { "Plant", "Monitor" });
				var online = Build.Obj("HighscoreOnline");
				session.ApplyHighscoreUrl(online.Add<HighscoreOnline>());
				online.Add<HighscoreOnlineTest>();
				var conditions = Build.Obj("Conditions");
				conditions.Add<SessionPlayerData>();
				conditions.Add<ConditionChecker>();
				conditions.Add<VictoryConditionAccuracy>();
				conditions.Add<VictoryConditionInTime>();
			});
		}

		/// <summary>The speed the lane container works out for a lane this far ahead (at its 45 degrees).</summary>
		static float RangeSpeed(float z) { return Mathf.Sqrt((z + RimY - LaunchY) * -Physics.gravity.y); }

		/// <summary>A model's mesh (a box: 8 vertices, 12 triangles), which polycount counts.</summary>
		static GameObject Model(GameObject go)
		{
			var mesh = new Mesh { name = "Box" };
			mesh.vertices = new Vector3[8];
			for (int i = 0; i < 8; i++) mesh.vertices[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f);
			mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
			go.Add<MeshFilter>(f => f.mesh = mesh);
			return go;
		}
	}
}
