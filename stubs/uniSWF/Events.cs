// Stand-in for uniSWF's events, namespace pumpkin.events (uniSWF is not available here): listeners
// by event type, dispatch to the target and, for a bubbling event, on through the target's parents
// up to the stage (no capture phase). Adding a listener twice has no effect, as in Flash.
using System.Collections.Generic;

namespace pumpkin.events
{
	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		Dictionary<string, List<EventCallback>> listeners;

		public void addEventListener(string type, EventCallback listener)
		{
			if (listeners == null) listeners = new Dictionary<string, List<EventCallback>>();
			List<EventCallback> list;
			if (!listeners.TryGetValue(type, out list)) listeners[type] = list = new List<EventCallback>();
			if (!list.Contains(listener)) list.Add(listener);
		}

		public void removeEventListener(string type, EventCallback listener)
		{
			List<EventCallback> list;
			if (listeners != null && listeners.TryGetValue(type, out list)) list.Remove(listener);
		}

		// The path is fixed before the first listener runs, so a listener that moves the target
		// does not change where the event goes.
		public void dispatchEvent(CEvent e)
		{
			var path = new List<EventDispatcher>();
			for (EventDispatcher d = this; d != null; d = e.bubbles ? d.bubbleParent : null) path.Add(d);
			foreach (var d in path)
			{
				List<EventCallback> list;
				if (d.listeners == null || !d.listeners.TryGetValue(e.type, out list)) continue;
				foreach (var l in list.ToArray())
				{
					e.currentTarget = d;
					l(e);
				}
			}
		}

		internal virtual EventDispatcher bubbleParent { get { return null; } }
	}

	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";
		public const string CHANGED = "change";

		public string type;
		public bool bubbles;
		public object currentTarget;

		public CEvent(string type, bool bubbles = false) { this.type = type; this.bubbles = bubbles; }
	}

	public class MouseEvent : CEvent
	{
		public const string CLICK = "click";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
		public const string MOUSE_MOVE = "mouseMove";
		public const string MOUSE_ENTER = "mouseEnter";
		public const string MOUSE_LEAVE = "mouseLeave";

		internal MouseEvent(string type, bool bubbles) : base(type, bubbles) { }
	}

	public class KeyboardEvent : CEvent
	{
		public const string KEY_DOWN = "keyDown";

		public string charString;

		internal KeyboardEvent(string type, string charString) : base(type, true) { this.charString = charString; }
	}

	public class DragEvent : CEvent
	{
		public const string QUERY = "dragQuery";
		public const string DROP = "dragDrop";

		public object acceptedTarget;
		public object draggedSource;

		public DragEvent(string type, bool bubbles, bool cancelable) : base(type, bubbles) { }

		// Nothing in the project cancels a drag event.
		public bool isCancelled() { return false; }
	}
}
