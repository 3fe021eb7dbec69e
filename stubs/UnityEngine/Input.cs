// Stand-in for UnityEngine.Input (the Unity engine is not available here). The host sets the keys,
// buttons, pointer, axes and typed text that the next frame sees; Down and Up hold for one frame.
// While Screen.lockCursor is set the pointer stays in the middle of the screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B = 98, D = 100 }

	public static class Input
	{
		static readonly HashSet<string> wanted = new HashSet<string>(), held = new HashSet<string>(),
			down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string typed = "", nextTyped = "";

		static Vector3 pointer;
		public static Vector3 mousePosition { get { return Screen.lockCursor ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0) : pointer; } }
		public static string inputString { get { return typed; } }

		static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }
		static string Mouse(int b) { return "mouse " + b; }

		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(Name(key)); }
		public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
		public static bool GetMouseButton(int button) { return held.Contains(Mouse(button)); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(Mouse(button)); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(Mouse(button)); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		// ---------- host side ----------
		/// <summary>Holds or releases a key by its name ("space", "escape", "b") from the next frame on.</summary>
		public static void SetKey(string name, bool pressed) { if (pressed) wanted.Add(name.ToLowerInvariant()); else wanted.Remove(name.ToLowerInvariant()); }
		public static void SetMouseButton(int button, bool pressed) { SetKey(Mouse(button), pressed); }
		public static void SetMousePosition(float x, float y) { pointer = new Vector3(x, y, 0); }
		/// <summary>Sets an axis ("Mouse X", "Mouse Y"); it keeps its value until set again.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>Text typed during the next frame ("\n" for Enter).</summary>
		public static void Type(string text) { nextTyped += text; }
		/// <summary>The 3D object under the pointer, named by the host (null: the ray from the main camera decides).</summary>
		public static GameObject pointerTarget;
		public static void Reset() { wanted.Clear(); held.Clear(); down.Clear(); up.Clear(); axes.Clear(); typed = nextTyped = ""; pointer = Vector3.zero; Screen.lockCursor = false; pointerTarget = null; hovered = pressedOn = null; }

		/// <summary>An active, live object with an enabled collider can take the pointer's messages.</summary>
		public static bool IsClickable(GameObject go)
		{
			return go && go.activeFlag && Engine.LiveObjects().Contains(go) && go.GetComponents<Collider>().Any(c => c.enabled);
		}

		static GameObject hovered, pressedOn;

		/// <summary>Sends OnMouseEnter, OnMouseDown, OnMouseUp and OnMouseExit as Unity's mouse raycast would.</summary>
		internal static void DeliverMouse()
		{
			GameObject now = null;
			if (pointerTarget != null) now = IsClickable(pointerTarget) ? pointerTarget : null;
			else if (Camera.main != null)
			{
				RaycastHit hit;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit)) now = hit.collider.gameObject;
			}
			if (now != hovered)
			{
				if (hovered) Engine.Message(hovered, "OnMouseExit");
				hovered = now;
				if (now) Engine.Message(now, "OnMouseEnter");
			}
			if (GetMouseButtonDown(0) && hovered) { pressedOn = hovered; Engine.Message(hovered, "OnMouseDown"); }
			if (GetMouseButtonUp(0) && pressedOn) { Engine.Message(pressedOn, "OnMouseUp"); pressedOn = null; }
		}

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (var k in wanted) if (!held.Contains(k)) down.Add(k);
			foreach (var k in held) if (!wanted.Contains(k)) up.Add(k);
			held.Clear(); held.UnionWith(wanted);
			typed = nextTyped; nextTyped = "";
		}
	}
}
