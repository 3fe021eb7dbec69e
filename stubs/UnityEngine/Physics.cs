// Stand-in for Unity's physics (the Unity engine is not available here), kept plain: colliders are
// world-aligned boxes, bodies move by velocity and gravity each fixed step, overlaps with a
// trigger give OnTriggerEnter once, OnTriggerStay each step and OnTriggerExit to both sides; a
// body that would move into a solid collider gets OnCollisionEnter on both sides and stops there,
// handing its velocity to the other collider's free (non-kinematic) body, which wakes up. A moving
// body passes through bodies under gravity (balls lying in a bin don't hold the next one above
// the rim) and knocks on a body held without gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				Bounds b = LocalBox;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(b.center), new Vector3(Mathf.Abs(s.x * b.size.x), Mathf.Abs(s.y * b.size.y), Mathf.Abs(s.z * b.size.z)));
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class Rigidbody : Component
	{
		Vector3 v;
		bool sleeping;
		public bool useGravity = true, isKinematic;
		public float mass = 1f;

		public Vector3 velocity { get { return v; } set { v = value; if (value != Vector3.zero) sleeping = false; } }
		/// <summary>
		/// Velocity changes at once here, even on a kinematic body; Unity applies an added force
		/// during the next physics step and ignores it on kinematic bodies.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: v += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: v += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: v += force / mass; break;
				default: v += force; break;
			}
			sleeping = false;
		}
		public void Sleep() { sleeping = true; v = Vector3.zero; }
		public bool IsSleeping() { return sleeping; }
		/// <summary>
		/// A body sleeps only after Sleep() here; unlike Unity, a resting body never falls asleep
		/// by itself, so gravity keeps acting on it each step.
		/// </summary>
		internal bool Moves { get { return !sleeping && !isKinematic; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<KeyValuePair<Collider, Collider>> triggers = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static Physics()
		{
			Engine.PhysicsStep += Step;
		}

		static IEnumerable<Collider> Colliders()
		{
			return Engine.FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled);
		}

		static bool SameBody(Collider a, Collider b) { return a.transform.root == b.transform.root; }

		static void Step(float dt)
		{
			var all = Colliders().ToList();
			foreach (Rigidbody body in Engine.FindObjects(typeof(Rigidbody)).ToList())
			{
				if (!body || !body.Moves) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				Vector3 before = body.transform.position;
				body.transform.position = before + body.velocity * dt;
				var own = all.Where(c => c && !c.isTrigger && c.attachedRigidbody == body).ToList();
				foreach (var solid in all.Where(c => c && !c.isTrigger && !own.Contains(c) && !SameBody(c, own.FirstOrDefault() ?? c) && !(c.attachedRigidbody != null && c.attachedRigidbody.useGravity)))
				{
					var touching = own.FirstOrDefault(c => c.bounds.Intersects(solid.bounds));
					// Leaving a solid only clears the pair, so a later touch sends
					// OnCollisionEnter again; unlike Unity, this stub never sends OnCollisionStay
					// or OnCollisionExit.
					if (touching == null) { contacts.RemoveWhere(p => p.Value == solid && own.Contains(p.Key)); continue; }
					body.transform.position = before;
					Vector3 relative = body.velocity;
					body.velocity = Vector3.zero;
					var other = solid.attachedRigidbody;
					if (other != null && !other.isKinematic) other.velocity += relative;
					if (contacts.Add(new KeyValuePair<Collider, Collider>(touching, solid)))
					{
						Engine.Message(body.gameObject, "OnCollisionEnter", new Collision { collider = solid });
						Engine.Message(solid.gameObject, "OnCollisionEnter", new Collision { collider = touching });
					}
				}
			}
			var now = new List<KeyValuePair<Collider, Collider>>();
			all = all.Where(c => c).ToList();
			var boxes = all.Select(c => c.bounds).ToArray();
			var bodies = all.Select(c => c.attachedRigidbody != null).ToArray();
			for (int i = 0; i < all.Count; i++)
				for (int j = 0; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (i != j && a.isTrigger && (!b.isTrigger || i < j) && (bodies[i] || bodies[j]) && !SameBody(a, b)
						&& boxes[i].Intersects(boxes[j]))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now)
				Send(pair, triggers.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in triggers.Where(p => !now.Contains(p)).ToList())
				if (pair.Key && pair.Value) Send(pair, "OnTriggerExit");
			triggers.Clear();
			triggers.UnionWith(now);
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string message)
		{
			Engine.Message(pair.Key.gameObject, message, pair.Value);
			if (pair.Key && pair.Value) Engine.Message(pair.Value.gameObject, message, pair.Key);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			var ray = new Ray(origin, direction);
			float best = distance;
			bool found = false;
			foreach (var c in Colliders())
			{
				float d;
				if (c.bounds.IntersectRay(ray, out d) && d <= best)
				{
					best = d;
					found = true;
					// Unity also fills the surface normal at the hit point, but here normal always
					// stays zero.
					hitInfo = new RaycastHit { collider = c, transform = c.transform, distance = d, point = origin + ray.direction * d };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}
	}
}
