// Stand-in for uniSWF's display list, namespace pumpkin.display (uniSWF is not available here):
// display objects with position, scale, alpha and visibility in a tree of containers; bounds from
// each object's placeholder box and its children; hit testing of the topmost visible, mouse-enabled
// box under a point; movie clips with frames and labels built from a view file (see ViewFile.cs);
// the stage, and the two behaviours that own a stage and step it each frame. Rotation is kept but
// not used in geometry; a clip rect is kept and shown, it hides nothing. Host side: Stage's
// ScreenLines (added to Engine.ScreenProviders), FindByPath and ScreenPointOf.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.swf;
using pumpkin.text;

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public string name;
		public float x, y, scaleX = 1f, scaleY = 1f, alpha = 1f, rotation;
		public bool visible = true, mouseEnabled = true;
		// The placeholder art: a box in the object's own coordinates (none when empty).
		internal Rect shape;

		public DisplayObjectContainer parent { get; internal set; }
		public Stage stage
		{
			get
			{
				DisplayObject d = this;
				while (d != null && !(d is Stage)) d = d.parent;
				return d as Stage;
			}
		}
		public float width { get { return (localBounds() ?? new Rect()).width * scaleX; } }
		public float height { get { return (localBounds() ?? new Rect()).height * scaleY; } }
		public float mouseX { get { return globalToLocal(stageMouse()).x; } }
		public float mouseY { get { return globalToLocal(stageMouse()).y; } }

		public void fireEvent(CEvent e) { dispatchEvent(e); }

		// The bounds in the space of targetSpace; null means the object's own space.
		public Rectangle getBounds(DisplayObject targetSpace)
		{
			Rect b = localBounds() ?? new Rect();
			if (targetSpace == null || targetSpace == this) return new Rectangle(b.x, b.y, b.width, b.height);
			Vector2 p = targetSpace.globalToLocal(localToGlobal(new Vector2(b.x, b.y)));
			Vector2 q = targetSpace.globalToLocal(localToGlobal(new Vector2(b.x + b.width, b.y + b.height)));
			return new Rectangle(Math.Min(p.x, q.x), Math.Min(p.y, q.y), Math.Abs(q.x - p.x), Math.Abs(q.y - p.y));
		}

		internal override EventDispatcher bubbleParent { get { return parent; } }

		Vector2 stageMouse()
		{
			Stage s = stage;
			return s == null ? Vector2.zero : new Vector2(s.stageMouseX, s.stageMouseY);
		}

		internal Vector2 localToGlobal(Vector2 p)
		{
			for (DisplayObject d = this; d != null; d = d.parent) p = new Vector2(d.x + p.x * d.scaleX, d.y + p.y * d.scaleY);
			return p;
		}

		internal Vector2 globalToLocal(Vector2 p)
		{
			if (parent != null) p = parent.globalToLocal(p);
			return new Vector2((p.x - x) / scaleX, (p.y - y) / scaleY);
		}

		bool hasShape { get { return shape.width > 0 || shape.height > 0; } }

		internal virtual Rect? localBounds() { return hasShape ? shape : (Rect?)null; }

		internal virtual DisplayObject hit(Vector2 p)
		{
			if (!visible || !mouseEnabled || !hasShape) return null;
			Vector2 l = globalToLocal(p);
			return l.x >= shape.x && l.x < shape.x + shape.width && l.y >= shape.y && l.y < shape.y + shape.height ? this : null;
		}

		// What the screen line shows after the path: position on the stage, text, frame, alpha.
		internal string describe()
		{
			Vector2 at = localToGlobal(Vector2.zero);
			string s = " at " + Num(at.x) + "," + Num(at.y);
			var t = this as TextField;
			if (t != null) s += " \"" + t.shownText().Replace("\n", "\\n") + "\"" + (t.maxScrollV > 1 ? " scroll " + t.scrollV + "/" + t.maxScrollV : "");
			var mc = this as MovieClip;
			if (mc != null && mc.frames > 1) s += " frame " + mc.currentFrame + (mc.currentLabel != null ? ":" + mc.currentLabel : "");
			if (alpha != 1f) s += " alpha " + Num(alpha);
			return s;
		}

		internal static string Num(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
	}

	public class DisplayObjectContainer : DisplayObject
	{
		internal readonly List<DisplayObject> children = new List<DisplayObject>();
		Rect m_ClipRect;

		public Rect clipRect { get { return m_ClipRect; } set { m_ClipRect = value; hasClipRect = true; } }
		public bool hasClipRect { get; set; }
		public int numChildren { get { return children.Count; } }

		// Adding a child moves it from its old parent (or to the top of this one).
		public DisplayObject addChild(DisplayObject child)
		{
			if (child.parent != null) child.parent.children.Remove(child);
			children.Add(child);
			child.parent = this;
			return child;
		}

		public DisplayObject removeChild(DisplayObject child)
		{
			if (child != null && child.parent == this)
			{
				children.Remove(child);
				child.parent = null;
			}
			return child;
		}

		public DisplayObject getChildAt(int index) { return children[index]; }
		public T getChildAt<T>(int index) where T : DisplayObject { return children[index] as T; }
		public T getChildByName<T>(string name) where T : DisplayObject { return children.FirstOrDefault(c => c.name == name) as T; }
		public int getChildIndex(DisplayObject child) { return children.IndexOf(child); }

		public void setChildIndex(DisplayObject child, int index)
		{
			if (!children.Remove(child)) return;
			children.Insert(Math.Max(0, Math.Min(index, children.Count)), child);
		}

		internal override Rect? localBounds()
		{
			Rect? r = base.localBounds();
			foreach (var c in children)
			{
				Rect? b = c.localBounds();
				if (b == null) continue;
				var cb = new Rect(c.x + b.Value.x * c.scaleX, c.y + b.Value.y * c.scaleY, b.Value.width * c.scaleX, b.Value.height * c.scaleY);
				if (r == null) { r = cb; continue; }
				float x0 = Math.Min(r.Value.x, cb.x), y0 = Math.Min(r.Value.y, cb.y);
				r = new Rect(x0, y0, Math.Max(r.Value.x + r.Value.width, cb.x + cb.width) - x0, Math.Max(r.Value.y + r.Value.height, cb.y + cb.height) - y0);
			}
			return r;
		}

		internal override DisplayObject hit(Vector2 p)
		{
			if (!visible || !mouseEnabled) return null;
			for (int i = children.Count - 1; i >= 0; i--)
			{
				DisplayObject h = children[i].hit(p);
				if (h != null) return h;
			}
			return base.hit(p);
		}

		internal void collect(List<DisplayObject> all)
		{
			foreach (var c in children)
			{
				all.Add(c);
				if (c is DisplayObjectContainer) ((DisplayObjectContainer)c).collect(all);
			}
		}
	}

	public class MovieClip : DisplayObjectContainer
	{
		internal string symbolName;
		internal readonly Dictionary<string, int> labels = new Dictionary<string, int>();
		internal int frames = 1;
		int frame = 1;
		bool playing = true;

		public bool buttonMode;

		// "dir/file.swf:Symbol" or "dir/file.swf:Symbol:frameLabel" (then stopped at that label).
		public MovieClip(string uri) { ViewFile.Build(this, uri); }
		internal MovieClip() { }

		internal int currentFrame { get { return frame; } }
		internal string currentLabel { get { return labels.Where(l => l.Value == frame).Select(l => l.Key).FirstOrDefault(); } }

		public string getSymbolName() { return symbolName; }
		public void stop() { playing = false; }

		public void gotoAndStop(int f)
		{
			frame = Math.Max(1, Math.Min(f, frames));
			playing = false;
		}

		public void gotoAndStop(string label)
		{
			int f;
			if (labels.TryGetValue(label, out f)) gotoAndStop(f);
			else Debug.LogError("uniSWF: frame label '" + label + "' not found in '" + name + "'");
		}

		internal void advance() { if (playing && frames > 1) frame = frame % frames + 1; }
	}

	// The root of a display list, the size of the screen. Each frame its behaviour calls step():
	// clips play, ENTER_FRAME goes to every object, the pointer (Input.mousePosition, origin
	// bottom-left) and button 0 become mouse events on the object under it (the stage when there
	// is none), and typed characters go as KEY_DOWN to the focused text field (the last text field
	// pressed; pressing anything else clears the focus), which appends them when it is an input field.
	public class Stage : DisplayObjectContainer
	{
		static readonly List<Stage> live = new List<Stage>();

		static Stage() { Engine.ScreenProviders.Add(ScreenLines); }

		readonly MonoBehaviour owner;
		List<DisplayObject> hovered = new List<DisplayObject>();
		DisplayObject pressed;
		TextField focus;

		public float stageMouseX { get; private set; }
		public float stageMouseY { get; private set; }
		internal float stageWidth { get { return Screen.width; } }
		internal float stageHeight { get { return Screen.height; } }

		internal Stage(MonoBehaviour owner)
		{
			this.owner = owner;
			live.Add(this);
		}

		internal void close() { live.Remove(this); }

		bool shown { get { return owner != null && owner.enabled && owner.gameObject.active; } }

		public DisplayObject getObjectUnderPoint(Vector2 point)
		{
			for (int i = children.Count - 1; i >= 0; i--)
			{
				DisplayObject h = children[i].hit(point);
				if (h != null) return h;
			}
			return null;
		}

		internal void step()
		{
			var p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			bool moved = p.x != stageMouseX || p.y != stageMouseY;
			stageMouseX = p.x;
			stageMouseY = p.y;

			var all = new List<DisplayObject> { this };
			collect(all);
			foreach (var d in all) if (d is MovieClip) ((MovieClip)d).advance();
			foreach (var d in all) d.dispatchEvent(new CEvent(CEvent.ENTER_FRAME));

			DisplayObject under = getObjectUnderPoint(p), target = under ?? this;
			var chain = new List<DisplayObject>();
			for (DisplayObject d = under; d != null && d != this; d = d.parent) chain.Add(d);
			var left = hovered.Where(d => !chain.Contains(d)).ToList();
			var entered = chain.Where(d => !hovered.Contains(d)).Reverse().ToList();
			hovered = chain;
			foreach (var d in left) d.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_LEAVE, false));
			foreach (var d in entered) d.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_ENTER, false));
			if (moved) target.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_MOVE, true));
			if (Input.GetMouseButtonDown(0))
			{
				pressed = target;
				focus = target as TextField;
				target.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_DOWN, true));
			}
			if (Input.GetMouseButtonUp(0))
			{
				bool click = pressed == target;
				pressed = null;
				target.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_UP, true));
				if (click) target.dispatchEvent(new MouseEvent(MouseEvent.CLICK, true));
			}
			foreach (char c in Input.inputString)
			{
				DisplayObject to = focus != null && focus.stage == this ? focus : (DisplayObject)this;
				to.dispatchEvent(new KeyboardEvent(KeyboardEvent.KEY_DOWN, c.ToString()));
				if (to == focus) focus.typeChar(c);
			}
		}

		// ---------- host side ----------

		/// <summary>One line per visible named object of each live stage: path of names, position, text, frame, alpha, clip.</summary>
		public static IEnumerable<string> ScreenLines()
		{
			var lines = new List<string>();
			foreach (var s in live.ToArray()) if (s.shown) Describe(s, "", "", lines);
			return lines;
		}

		static void Describe(DisplayObjectContainer c, string path, string clip, List<string> lines)
		{
			foreach (var d in c.children)
			{
				if (!d.visible) continue;
				var dc = d as DisplayObjectContainer;
				string own = dc != null && dc.hasClipRect ? " clip " + Num(dc.clipRect.width) + "x" + Num(dc.clipRect.height) : null;
				if (string.IsNullOrEmpty(d.name))
				{
					if (dc != null) Describe(dc, path, own ?? clip, lines);
					continue;
				}
				string p = path == "" ? d.name : path + "/" + d.name;
				lines.Add("stage: " + p + d.describe() + (own ?? clip));
				if (dc != null) Describe(dc, p, "", lines);
			}
		}

		/// <summary>The first visible object on a live stage at a path of names ("a/b/c"; unnamed
		/// containers are skipped; "name:label" also asks for a clip's current frame label).</summary>
		public static DisplayObject FindByPath(string path)
		{
			string[] names = path.Trim('/').Split('/');
			foreach (var s in live.ToArray())
			{
				DisplayObject d = s.shown ? Find(s, names, 0) : null;
				if (d != null) return d;
			}
			return null;
		}

		static DisplayObject Find(DisplayObjectContainer c, string[] names, int i)
		{
			foreach (var d in c.children)
			{
				if (!d.visible) continue;
				var dc = d as DisplayObjectContainer;
				DisplayObject r = null;
				if (string.IsNullOrEmpty(d.name)) r = dc == null ? null : Find(dc, names, i);
				else if (Matches(d, names[i])) r = i == names.Length - 1 ? d : dc == null ? null : Find(dc, names, i + 1);
				if (r != null) return r;
			}
			return null;
		}

		static bool Matches(DisplayObject d, string name)
		{
			int k = name.IndexOf(':');
			if (k < 0) return d.name == name;
			var mc = d as MovieClip;
			return d.name == name.Substring(0, k) && mc != null && mc.currentLabel == name.Substring(k + 1);
		}

		/// <summary>The centre of an object's bounds as a mouse position (origin bottom-left, as Input.mousePosition).</summary>
		public static Vector3 ScreenPointOf(DisplayObject d)
		{
			Rectangle b = d.getBounds(d.stage);
			return new Vector3(b.x + b.width / 2, Screen.height - (b.y + b.height / 2), 0);
		}
	}

	public class MovieClipOverlayCameraBehaviour : MonoBehaviour
	{
		public static MovieClipOverlayCameraBehaviour instance;

		public Stage stage { get; private set; }

		void Awake()
		{
			instance = this;
			stage = new Stage(this);
		}

		void Update() { stage.step(); }

		void OnDestroy()
		{
			stage.close();
			if (instance == this) instance = null;
		}
	}

	// Loads the symbol named by swf ("dir/file.swf:Symbol") onto its own screen-sized stage.
	public class InteractiveMovieClipBehaviour : MonoBehaviour
	{
		public string swf;

		public Stage stage { get; private set; }

		void Awake()
		{
			stage = new Stage(this);
			if (!string.IsNullOrEmpty(swf)) stage.addChild(new MovieClip(swf));
		}

		void Update() { stage.step(); }

		void OnDestroy() { stage.close(); }
	}
}
