// Stand-in for UnityEngine.Resolution (the Unity engine is not available here).
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}
}
