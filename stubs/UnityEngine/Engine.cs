// Stand-in for the Unity player loop (the Unity engine is not available here). Host-facing: the
// console host and the tests register scenes and assets, run frames and read the screen here.
// It keeps the live objects, sends the messages in Unity's order, runs coroutines, Invoke and the
// destroy queue, and loads scenes: every object not kept is removed, the scene's builder runs,
// then the new objects are awoken in creation order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Regex, Action<string>>> scenes = new List<KeyValuePair<Regex, Action<string>>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static int pendingFrames;
		static bool building;

		/// <summary>Lines that a renderer outside the engine (e.g. the Flash stand-in) adds to the screen text.</summary>
		public static readonly List<Func<IEnumerable<string>>> ScreenProviders = new List<Func<IEnumerable<string>>>();
		/// <summary>Hooks run once each frame before Update (input devices of other stand-ins).</summary>
		public static event Action BeforeUpdate;
		/// <summary>Hook run by the physics stand-in each fixed step.</summary>
		public static event Action<float> PhysicsStep;
		/// <summary>Hook run when OnGUI starts and ends for a frame.</summary>
		public static event Action GUIBegin, GUIEnd;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; }

		// ---------- host side ----------

		public static void RegisterScene(string namePattern, Action<string> builder)
		{
			scenes.Add(new KeyValuePair<Regex, Action<string>>(new Regex("^" + namePattern + "$"), builder));
		}
		public static bool HasScene(string name) { return scenes.Any(s => s.Key.IsMatch(name)); }

		/// <summary>Registers an asset that Resources.Load finds by path; a GameObject becomes a non-live asset.</summary>
		public static T RegisterResource<T>(string path, T asset) where T : Object
		{
			if (asset is GameObject) MakeAsset(asset as GameObject);
			resources[path] = asset;
			return asset;
		}
		internal static Object FindResource(string path)
		{
			Object o;
			return resources.TryGetValue(path, out o) ? o : null;
		}

		/// <summary>Turns a hierarchy into a prefab: not live, found by no Find, sent no message.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.isAsset = true;
			go.inBuild = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
			return go;
		}

		/// <summary>Makes a prefab: its objects are made as in a scene build, so nothing awakes, then become an asset.</summary>
		public static GameObject CreateAsset(Func<GameObject> make)
		{
			bool was = building;
			building = true;
			try { return MakeAsset(make()); }
			finally { building = was; }
		}

		/// <summary>Removes every object, scene and resource, also objects kept on load (a fresh start of the player).</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); resources.Clear(); scenes.Clear();
			pendingLevel = null; pendingOperation = null; QuitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			UnityEngine.Screen.Reset();
			QualitySettings.SetQualityLevel(2, true);
		}

		public static void LoadScene(string name)
		{
			var scene = scenes.FirstOrDefault(s => s.Key.IsMatch(name));
			if (scene.Key == null) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (var go in objects.ToArray()) if (!go.keepOnLoad && go.transform.parent == null) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			building = true;
			var before = new HashSet<GameObject>(objects);
			try { scene.Value(name); }
			finally { building = false; }
			Awaken(objects.Where(g => !before.Contains(g)).ToList());
			StepDestroyQueue();
		}

		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			BeforeUpdate?.Invoke();
			RunStarts();
			if (Time.deltaTime > 0)
			{
				PhysicsStep?.Invoke(Time.deltaTime);
				Broadcast("FixedUpdate");
			}
			Input.DeliverMouse();
			RunStarts();
			Broadcast("Update");
			StepCoroutines();
			StepInvokes();
			Broadcast("LateUpdate");
			GUIBegin?.Invoke();
			Broadcast("OnGUI");
			GUIEnd?.Invoke();
			StepDestroyQueue();
			if (pendingLevel != null && pendingFrames-- <= 0)
			{
				string level = pendingLevel;
				var op = pendingOperation;
				pendingLevel = null; pendingOperation = null;
				LoadScene(level);
				if (op != null) op.isDone = true;
			}
		}

		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
		public static void Wait(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameTime)); }

		/// <summary>A load happens at the end of the frame; an asynchronous one a frame later, while its loading screen shows.</summary>
		internal static AsyncOperation RequestLoad(string name, bool async)
		{
			pendingLevel = name;
			pendingFrames = async ? 1 : 0;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}
		public static bool IsLoading { get { return pendingLevel != null; } }

		/// <summary>The live objects in creation order.</summary>
		public static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed); }

		/// <summary>What a player would see: renderers, OnGUI controls and other stand-ins' lines.</summary>
		public static string Screen()
		{
			var lines = new List<string>();
			foreach (var go in LiveObjects().Where(g => g.transform.parent == null)) ScreenLines(go, lines);
			foreach (var p in ScreenProviders) lines.AddRange(p());
			return string.Join("\n", lines);
		}
		/// <summary>An object's line (its text, else its material's name) unless scaled to nothing, then its children's, in hierarchy order.</summary>
		static void ScreenLines(GameObject go, List<string> lines)
		{
			var r = go.GetComponent<Renderer>();
			var tm = go.GetComponent<TextMesh>();
			if (go.activeFlag && r != null && r.enabled && go.transform.lossyScale != Vector3.zero)
				lines.Add(PathOf(go) + (tm != null ? " \"" + tm.text + "\"" : r.sharedMaterial != null ? " [" + r.sharedMaterial.name + "]" : ""));
			foreach (Transform child in go.transform) ScreenLines(child.gameObject, lines);
		}
		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		// ---------- objects and their lifecycle ----------

		internal static GameObject NewGameObject(string name) { var go = new GameObject(name, false); objects.Add(go); return go; }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.inBuild = building;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return LiveObjects().Where(g => g.activeFlag).Cast<Object>();
			return LiveObjects().Where(g => g.activeFlag).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>();
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = asm.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		static bool IsLive(GameObject go) { return go != null && !go.destroyed && !go.isAsset && objects.Contains(go); }

		internal static void Added(Component c)
		{
			var go = c.gameObject;
			if (!IsLive(go) || go.inBuild || !go.activeFlag) return;
			Wake(c);
		}

		internal static void Awaken(List<GameObject> created)
		{
			foreach (var go in created) go.inBuild = false;
			foreach (var go in created)
				if (IsLive(go) && go.activeFlag)
					foreach (var c in go.components.ToArray()) Wake(c);
		}

		static void Wake(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake", null, false, false);
			}
			if (mb.enabledFlag && !mb.enableSent && mb.gameObject.activeFlag && !mb.destroyed)
			{
				mb.enableSent = true;
				Invoke(mb, "OnEnable", null, false, false);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			go.activeFlag = value;
			if (!IsLive(go) || go.inBuild) return;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (value) Wake(mb);
				else
				{
					coroutines.RemoveAll(r => r.owner == mb);
					if (mb.enableSent) { mb.enableSent = false; Invoke(mb, "OnDisable", null, false, false); }
				}
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabledFlag == value) return;
			b.enabledFlag = value;
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !IsLive(mb.gameObject) || !mb.gameObject.activeFlag) return;
			if (value) Wake(mb);
			else if (mb.enableSent) { mb.enableSent = false; Invoke(mb, "OnDisable", null, false, false); }
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.awoken && mb.gameObject.activeFlag; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.activeFlag && !go.inBuild)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour) yield return (MonoBehaviour)c;
		}

		static void RunStarts()
		{
			foreach (var mb in Behaviours())
				if (Runs(mb) && !mb.started)
				{
					mb.started = true;
					var r = Invoke(mb, "Start", null, false, false) as IEnumerator;
					if (r != null) StartCoroutine(mb, r, null);
				}
		}

		/// <summary>Sends a message to every running behaviour that has it.</summary>
		static void Broadcast(string message)
		{
			foreach (var mb in Behaviours())
				if (Runs(mb) && mb.started) Invoke(mb, message, null, false, false);
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool found = false;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && FindMethod(c.GetType(), method, hasValue) != null)
				{
					found = true;
					Invoke((MonoBehaviour)c, method, value, hasValue, false);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static MethodInfo FindMethod(Type type, string name, bool hasValue)
		{
			string key = type.FullName + "." + name + hasValue;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
			return methodCache[key] = m;
		}

		/// <summary>Calls a message on one behaviour; an exception is logged and the frame goes on.</summary>
		internal static object Invoke(MonoBehaviour mb, string method, object value, bool hasValue, bool logMissing)
		{
			var m = FindMethod(mb.GetType(), method, hasValue);
			if (m == null)
			{
				if (logMissing) Debug.LogError("Coroutine '" + method + "' couldn't be started!");
				return null;
			}
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasValue ? value : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		/// <summary>Calls a message on every behaviour of a game object (the physics and mouse stand-ins use it).</summary>
		public static void Message(GameObject go, string method, object value = null)
		{
			if (go == null || go.destroyed || !go.activeFlag) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && Runs((MonoBehaviour)c)) Invoke((MonoBehaviour)c, method, value, value != null, false);
		}

		// ---------- coroutines and Invoke ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			co.waitingFor = co.routine.Current;
			var w = co.waitingFor as WaitForSeconds;
			if (w != null) co.resumeTime = Time.time + w.seconds;
		}

		static void StepCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeFlag) { coroutines.Remove(co); continue; }
				object w = co.waitingFor;
				bool ready;
				if (w is WaitForSeconds) ready = Time.time >= co.resumeTime;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else ready = true;
				if (ready) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner && c.methodName == name).ToArray())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay });
		}

		static void StepInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.owner.gameObject.activeFlag) Invoke(i.owner, i.method, null, false, false);
			}
		}

		// ---------- destruction ----------

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void StepDestroyQueue()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (entry.Value <= Time.time)
				{
					destroyQueue.Remove(entry);
					DestroyNow(entry.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
				return;
			}
			var comp = obj as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enableSent) { mb.enableSent = false; Invoke(mb, "OnDisable", null, false, false); }
				Invoke(mb, "OnDestroy", null, false, false);
			}
			if (mb != null)
			{
				coroutines.RemoveAll(r => r.owner == mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
		}
	}
}
