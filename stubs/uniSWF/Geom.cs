// Stand-in for uniSWF's Rectangle, namespace pumpkin.geom (uniSWF is not available here).
using UnityEngine;

namespace pumpkin.geom
{
	public class Rectangle
	{
		public float x, y, width, height;

		public Rectangle(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float right { get { return x + width; } }
		public float bottom { get { return y + height; } }
		public Rect rect { get { return new Rect(x, y, width, height); } }
	}
}
