// Small helpers the scene builders use to make objects, components and placeholder assets.
using System;
using UnityEngine;

namespace Host
{
	public static class Build
	{
		/// <summary>A game object, under a parent if given, at a local position.</summary>
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>Adds a component and sets its fields, as the scene file would.</summary>
		public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
		{
			var c = go.AddComponent<T>();
			init?.Invoke(c);
			return c;
		}

		/// <summary>A visible box with a box collider: what a player can see and click.</summary>
		public static GameObject Box(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = Obj(name, parent, x, y, z);
			go.Add<MeshRenderer>();
			go.Add<BoxCollider>();
			return go;
		}

		/// <summary>A 3D text.</summary>
		public static GameObject Text(string name, GameObject parent, string text, float x = 0, float y = 0, float z = 0)
		{
			var go = Obj(name, parent, x, y, z);
			go.Add<MeshRenderer>();
			go.Add<TextMesh>(t => { t.text = text; t.characterSize = 0.06f; });
			return go;
		}

		/// <summary>A placeholder animation clip: a name and a length, no curves.</summary>
		public static AnimationClip Clip(string name, float length, WrapMode mode = WrapMode.Default)
		{
			return new AnimationClip { name = name, length = length, wrapMode = mode };
		}

		/// <summary>A placeholder sound: a name and a length, silent.</summary>
		public static AudioClip Sound(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

		public static Material Mat(string name) { return new Material { name = name }; }

		/// <summary>Makes a prefab (an asset: nothing in it awakes, it is not live until instantiated).</summary>
		public static GameObject Prefab(Func<GameObject> make) { return Engine.CreateAsset(make); }
	}
}
