// Stand-in for UnityEngine.Camera (the Unity engine is not available here): the main camera is the
// first enabled camera tagged MainCamera; a screen point becomes a ray through a pinhole camera
// of the given field of view looking along the camera's forward axis, or, at the pointer, through
// the object the host put under it.
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (Input.pointerTarget != null && position == Input.mousePosition && Input.IsClickable(Input.pointerTarget))
				return new Ray(transform.position, Input.pointerTarget.GetComponent<Collider>().bounds.center - transform.position);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2f - 1f) * h * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * h;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
		}
	}
}
