/*
 * Wraps a MouseEventListener as an EventDispatcher.EventCallback, so a dispatcher that passes
 * CEvent objects reaches a listener that expects MouseEvent.
 */
using System;

namespace CompilerGenerated {
	[System.Serializable]
	internal sealed class MouseEventAdapter {
		protected MouseEventListener listener;
		public MouseEventAdapter(MouseEventListener from) {
			this.listener = from;
		}
		public void Invoke(pumpkin.events.CEvent e) {
			// Throws InvalidCastException unless e is actually a MouseEvent.
			listener.Invoke((pumpkin.events.MouseEvent)e);
		}
		public static pumpkin.events.EventDispatcher.EventCallback Adapt(MouseEventListener from) {
			// Each call makes a new adapter, so two callbacks adapted from one listener are
			// unequal delegates.
			return new pumpkin.events.EventDispatcher.EventCallback(new CompilerGenerated.MouseEventAdapter(from).Invoke);
		}
	}
}
