// Stand-in for UnityEngine.RaycastHit (the Unity engine is not available here); Physics.Raycast fills it.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Vector3 normal;
		public Collider collider;
		public Transform transform;
	}
}
