// Stand-in for uniSWF's helpers (uniSWF is not available here): ScreenUtils (pumpkin.ui) places
// objects on the stage by their bounds and wires buttons, Interpolation (pumpkin.utils) and
// Tweener (pumpkin.tweener), which runs tweens of alpha, x, y, scaleX and scaleY over "time"
// seconds of Time.deltaTime, once each frame before Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

namespace pumpkin.ui
{
	public static class ScreenUtils
	{
		public static void center(Stage stage, DisplayObject o)
		{
			var b = o.getBounds(o);
			o.x = (stage.stageWidth - b.width * o.scaleX) / 2 - b.x * o.scaleX;
			o.y = (stage.stageHeight - b.height * o.scaleY) / 2 - b.y * o.scaleY;
		}

		public static void bottom(Stage stage, DisplayObject o)
		{
			var b = o.getBounds(o);
			o.y = stage.stageHeight - b.bottom * o.scaleY;
		}

		public static void bottomCenter(Stage stage, DisplayObject o)
		{
			var b = o.getBounds(o);
			o.x = (stage.stageWidth - b.width * o.scaleX) / 2 - b.x * o.scaleX;
			bottom(stage, o);
		}

		public static void createButton(MovieClip mc, EventDispatcher.EventCallback onClick)
		{
			mc.buttonMode = true;
			mc.addEventListener(MouseEvent.CLICK, onClick);
		}
	}
}

namespace pumpkin.utils
{
	public static class Interpolation
	{
		public static float lerpFloat(float from, float to, float t) { return from + (to - from) * Mathf.Clamp01(t); }
	}
}

namespace pumpkin.tweener
{
	public static class Tweener
	{
		class Tween { public DisplayObject target; public string property, transition; public float from, to, time, elapsed; }

		static readonly List<Tween> tweens = new List<Tween>();

		static Tweener() { Engine.BeforeUpdate += Step; }

		// A new tween of a property replaces the running one of that property on that object.
		public static void addTween(DisplayObject target, Hashtable args)
		{
			float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 0f;
			string transition = args["transition"] as string;
			foreach (DictionaryEntry a in args)
			{
				string p = (string)a.Key;
				if (p == "time" || p == "transition") continue;
				if (Array.IndexOf(Properties, p) < 0) { Debug.LogError("Tweener: unknown property '" + p + "'"); continue; }
				tweens.RemoveAll(t => t.target == target && t.property == p);
				tweens.Add(new Tween { target = target, property = p, transition = transition, from = Get(target, p), to = Convert.ToSingle(a.Value), time = time });
			}
		}

		public static void removeTweens(DisplayObject target) { tweens.RemoveAll(t => t.target == target); }

		static readonly string[] Properties = { "alpha", "x", "y", "scaleX", "scaleY" };

		static void Step()
		{
			foreach (var t in tweens.ToArray())
			{
				t.elapsed += Time.deltaTime;
				float k = t.time > 0 ? Mathf.Clamp01(t.elapsed / t.time) : 1f;
				Set(t.target, t.property, t.from + (t.to - t.from) * Ease(t.transition, k));
				if (k >= 1f) tweens.Remove(t);
			}
		}

		static float Ease(string transition, float k)
		{
			if (transition == "easeInOutCubic") return k < 0.5f ? 4 * k * k * k : 1 - (float)Math.Pow(2 - 2 * k, 3) / 2;
			if (transition == "easeOutSine") return (float)Math.Sin(k * Math.PI / 2);
			return k;
		}

		static float Get(DisplayObject d, string p)
		{
			switch (p)
			{
				case "alpha": return d.alpha;
				case "x": return d.x;
				case "y": return d.y;
				case "scaleX": return d.scaleX;
				default: return d.scaleY;
			}
		}

		static void Set(DisplayObject d, string p, float v)
		{
			switch (p)
			{
				case "alpha": d.alpha = v; break;
				case "x": d.x = v; break;
				case "y": d.y = v; break;
				case "scaleX": d.scaleX = v; break;
				default: d.scaleY = v; break;
			}
		}
	}
}
