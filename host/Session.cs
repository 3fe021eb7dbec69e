// One run of the game in the host: the start (save folder, seed, highscore address, first scene)
// and the commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using pumpkin.display;

namespace Host
{
	public class Session
	{
		readonly TextWriter output;
		/// <summary>
		/// Relative to the working directory when the session is made; Start turns it into a full
		/// path.
		/// </summary>
		public string SaveDir = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public string HighscoreUrl;
		public int Seed;
		public bool Ended { get { return Engine.QuitRequested; } }

		public Session(TextWriter output) { this.output = output; }

		/// <summary>
		/// Holds what a run starts with and turns each typed line into input spread over whole
		/// frames; Scenes keeps this instance and calls ApplyHighscoreUrl when it builds
		/// HighscoreOnline.
		/// </summary>
		public void Start()
		{
			Engine.Reset();
			UnityEngine.Random.InitState(Seed);
			// Set before the scenes are registered and the first scene loads, because the setter
			// creates the folder and reloads PlayerPrefs from it.
			Application.persistentDataPath = Path.GetFullPath(SaveDir);
			Scenes.Register(this);
			// Loads ConfigScreen when a scene of that name is registered, otherwise
			// ConfigScreenWinMac.
			Engine.LoadScene(Engine.HasScene("ConfigScreen") ? "ConfigScreen" : "ConfigScreenWinMac");
			Engine.Frames(2);
		}

		/// <summary>The address of the highscore server given with --highscore-url, set on each HighscoreOnline.</summary>
		public void ApplyHighscoreUrl(HighscoreOnline online)
		{
			// Without --highscore-url the HighscoreOnline keeps its own url.
			if (HighscoreUrl != null) online.url = HighscoreUrl;
		}

		/// <summary>
		/// Cuts everything from '#' on, trims, and splits at the first space: "key b  # reroll"
		/// gives command "key" and rest "b". A blank or comment-only line does nothing.
		/// </summary>
		public void Execute(string line)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			line = line.Trim();
			if (line.Length == 0) return;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			// Only format, index and argument errors are reported, as "? " and the cut line with
			// the message, such as "mouse 10" missing its y; any other exception propagates to the
			// caller.
			try { Run(command, rest); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				output.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}

		void Run(string command, string rest)
		{
			switch (command)
			{
				case "load":
					Application.LoadLevel(rest);
					Engine.Frames(2);
					break;
				case "frames": Engine.Frames(int.Parse(rest)); break;
				case "wait": Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				// Four frames: pointer over the target, button down, button up, pointer cleared.
				case "click":
					if (!Point(rest)) return;
					Engine.Frame();
					Input.SetMouseButton(0, true); Engine.Frame();
					Input.SetMouseButton(0, false); Engine.Frame();
					Input.pointerTarget = null; Engine.Frame();
					break;
				// The pointer stays on the target until leave, or until a click clears it.
				case "hover": if (Point(rest)) Engine.Frame(); break;
				case "leave": Input.pointerTarget = null; Engine.Frame(); break;
				// Press and release each get their own frame.
				case "key":
					Input.SetKey(rest, true); Engine.Frame();
					Input.SetKey(rest, false); Engine.Frame();
					break;
				case "keydown": Input.SetKey(rest, true); Engine.Frame(); break;
				case "keyup": Input.SetKey(rest, false); Engine.Frame(); break;
				// "mousebutton 1 down" presses button 1; any word but "down" releases it.
				case "mousebutton":
					var parts = rest.Split(' ');
					Input.SetMouseButton(int.Parse(parts[0]), parts[1] == "down");
					Engine.Frame();
					break;
				case "mouse":
					var xy = rest.Split(' ');
					Input.SetMousePosition(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					Engine.Frame();
					break;
				// Splits at the last space so axis names may hold spaces: "axis Mouse X 0.5" sets
				// "Mouse X" to 0.5. No frame runs.
				case "axis":
					int last = rest.LastIndexOf(' ');
					Input.SetAxis(rest.Substring(0, last), float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture));
					break;
				case "gui":
					// Matches a control only by the text right after "] ", whole or followed by "
					// (".
					if (!UnityEngine.GUI.LastFrame.Any(c => c.EndsWith("] " + rest) || c.Contains("] " + rest + " ("))) { output.WriteLine("no GUI control " + rest); return; }
					UnityEngine.GUI.Press(rest);
					string scene = Application.loadedLevelName;
					Engine.Frame();
					if (Application.loadedLevelName != scene) Engine.Frames(2); // a control that loads a scene: settle it as load does
					break;
				case "type":
					// The two-character escapes \n and \b become a newline and a backspace.
					Input.Type(rest.Replace("\\n", "\n").Replace("\\b", "\b"));
					Engine.Frame();
					break;
				case "swfclick":
					if (!PointSwf(rest)) return;
					Engine.Frame();
					Input.SetMouseButton(0, true); Engine.Frame();
					Input.SetMouseButton(0, false); Engine.Frame();
					break;
				case "swfdrag":
					int arrow = rest.IndexOf(" -> ");
					// The target is found first; without " -> " it stays null and the usage line
					// is printed.
					var to = arrow < 0 ? null : Stage.FindByPath(rest.Substring(arrow + 4).Trim());
					if (to == null) { output.WriteLine("usage: swfdrag PATH -> PATH (both shown on a stage)"); return; }
					Vector3 end = Stage.ScreenPointOf(to);
					if (!PointSwf(rest.Substring(0, arrow).Trim())) return;
					Vector3 start = Input.mousePosition;
					Engine.Frame();
					Input.SetMouseButton(0, true); Engine.Frame();
					// Four equal steps, one frame each: from (0,0) to (100,40) the pointer passes
					// (25,10), (50,20), (75,30), (100,40).
					for (int i = 1; i <= 4; i++)
					{
						Vector3 p = start + (end - start) * (i / 4f);
						Input.SetMousePosition(p.x, p.y); Engine.Frame();
					}
					Input.SetMouseButton(0, false); Engine.Frame();
					break;
				case "savedata":
					var saveData = UnityEngine.Object.FindObjectOfType(typeof(SaveData)) as SaveData;
					if (saveData == null) { output.WriteLine("no SaveData in this scene"); return; }
					saveData.AddContentToWriteInFile(rest);
					saveData.Save(null, false);
					break;
				case "screen": output.WriteLine(Engine.Screen()); break;
				case "quit": Application.Quit(); break;
				default: output.WriteLine("unknown command " + command); break;
			}
		}

		/// <summary>Puts the pointer on the centre of a display object shown on a uniSWF stage, named by its path ("a/b/c").</summary>
		bool PointSwf(string path)
		{
			var d = Stage.FindByPath(path);
			if (d == null) { output.WriteLine("nothing shown on a stage at " + path); return false; }
			Vector3 p = Stage.ScreenPointOf(d);
			Input.SetMousePosition(p.x, p.y);
			return true;
		}

		/// <summary>Puts the pointer on the 3D object of that name (or path), as Unity's mouse ray would find it.</summary>
		bool Point(string name)
		{
			// Where several objects share a name, the first clickable one in LiveObjects order
			// wins.
			var go = Engine.LiveObjects().FirstOrDefault(g => (g.name == name || Engine.PathOf(g) == name) && Input.IsClickable(g));
			if (go == null) { output.WriteLine("nothing to click named " + name); return false; }
			Input.pointerTarget = go;
			return true;
		}
	}
}
