// Stand-in for UnityEngine.Object (the Unity engine is not available here): names, the destroyed
// state seen through ==/bool, Instantiate (hierarchy clone with serialized fields and remapped
// references), Destroy at frame end, DontDestroyOnLoad and FindObjectOfType(s) over live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object marks its whole root hierarchy here, while Unity applies
			// DontDestroyOnLoad only to root objects and warns for any other object.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return Engine.FindObjects(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.FindObjects(type).ToArray();
			var typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			var created = new List<GameObject>();
			GameObject root = CloneHierarchy(source, null, map, created);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Object).Assembly);
			Transform t = root.transform, st = source.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			root.name = source.name + "(Clone)";
			Engine.Awaken(created);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
		{
			var go = Engine.NewGameObject(src.name);
			created.Add(go);
			go.tag = src.tag; go.layer = src.layer; go.activeFlag = src.activeFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
			{
				go.transform.SetParentLocal(parent);
				go.transform.localPosition = src.transform.localPosition;
				go.transform.localRotation = src.transform.localRotation;
				go.transform.localScale = src.transform.localScale;
			}
			foreach (var c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponentSilently(c.GetType());
			foreach (Transform child in src.transform) CloneHierarchy(child.gameObject, go.transform, map, created);
			return go;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<Object, Object>(), true);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type, bool all)
		{
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result) && !all) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
						list.Add(f);
			result = list.ToArray();
			if (!all) fieldCache[type] = result;
			return result;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
		{
			foreach (var f in SerializedFields(src.GetType(), all)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			// A null field stays null here, while Unity's clone fills a null field of a
			// [Serializable] class with a new instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			if (v is Array)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) copy.Add(CopyValue(e, map));
				return copy;
			}
			if (v.GetType().IsSerializable && !(v is Delegate))
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, map, false);
				return copy;
			}
			// A value whose class is not marked [Serializable] is shared with the original here;
			// Unity does not serialize such a field, so its clone gets the field's initial value.
			return v;
		}
	}
}
