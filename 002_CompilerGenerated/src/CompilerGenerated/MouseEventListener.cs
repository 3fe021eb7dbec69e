/*
 * The listener type that MouseEventAdapter wraps: a handler that takes a MouseEvent.
 */
namespace CompilerGenerated {
	public delegate void MouseEventListener(pumpkin.events.MouseEvent e);
}
