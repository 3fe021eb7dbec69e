// Stand-in for Unity's rendering components (the Unity engine is not available here): renderers,
// materials, text meshes, meshes and particle emitters as plain data. Nothing is drawn; the host
// prints the enabled renderers as text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared;
		bool ownsMaterial;

		public Material sharedMaterial { get { return shared; } set { shared = value; ownsMaterial = false; } }
		/// <summary>The renderer's own copy of its material, made on first access.</summary>
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					shared = shared == null ? new Material { name = "Default-Material" } : new Material(shared);
					ownsMaterial = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}

		/// <summary>A unit box around the object, scaled; a text grows with its length and character size.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.one;
				var text = GetComponent<TextMesh>();
				if (text != null) size = new Vector3(text.text.Length * text.characterSize, text.characterSize * 2f, 0f);
				var filter = GetComponent<MeshFilter>();
				if (filter != null && filter.mesh != null) size = filter.mesh.bounds.size;
				return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (var p in source.floats) floats[p.Key] = p.Value;
		}
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0f; }
		public bool HasProperty(string property) { return property == "_Color" || floats.ContainsKey(property); }
	}

	public class MeshFilter : Component { public Mesh mesh; }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.one);
				Vector3 min = vertices[0], max = vertices[0];
				foreach (var v in vertices)
				{
					min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
					max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class Texture : Object { public int width, height; }
	public class Font : Object { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy = 1f;
	}
}
