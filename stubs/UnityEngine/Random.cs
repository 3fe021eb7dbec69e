// Stand-in for UnityEngine.Random (the Unity engine is not available here): one seeded generator, seed 0 by default.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); } }

		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					float x = Range(-1f, 1f), y = Range(-1f, 1f);
					if (x * x + y * y <= 1f) return new Vector2(x, y);
				}
			}
		}
	}
}
