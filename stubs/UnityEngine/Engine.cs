// Stand-in for the Unity player loop: the host (a test or the example) drives frames, resets the world, and the
// engine dispatches Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy/OnLevelWasLoaded, coroutines, Invoke,
// SendMessage, Instantiate, end-of-frame Destroy and level loading. Time is simulated: each frame is FrameTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> allObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		static readonly List<string> levelNames = new List<string>();
		static readonly Assembly engineAssembly = typeof(Engine).Assembly;
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal sealed class PendingInvoke
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public float time;
			public readonly float rate;
			public PendingInvoke(MonoBehaviour owner, string method, float time, float rate) { this.owner = owner; this.method = method; this.time = time; this.rate = rate; }
		}

		// ---- host entries ----

		public static void Step()
		{
			// One Step is one whole frame; unlike Unity, FixedUpdate and OnGUI are never sent.
			Time.Advance(FrameTime);
			Input.BeginFrame();
			foreach (Component c in EngineComponents())
				if (!c.engineStarted) { c.engineStarted = true; c.Begin(); }
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (!mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Invoke(mb, "Start", null, false, false); }
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.started && mb.enabled && !mb.destroyed) Invoke(mb, "Update", null, false, false);
			foreach (Component c in EngineComponents()) c.Tick(Time.deltaTime);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.started && mb.enabled && !mb.destroyed) Invoke(mb, "LateUpdate", null, false, false);
			EndOfFrame();
			Input.EndFrame();
		}

		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Step(); }

		public static void Run(float seconds) { RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001))); }

		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.parentValue == null) DestroyNow(go);
			allObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			timedDestroys.Clear();
			pendingLevel = null;
			levelNames.Clear();
			Resources.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Screen.width = 960;
			Screen.height = 640;
			Random.seed = 0;
			AndroidJavaObject.ResetHost();
			Debug.history.Clear();
		}

		// ---- scene queries ----

		internal static GameObject[] SceneObjects() { return allObjects.FindAll(go => go.InScene).ToArray(); }

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		static bool Live(GameObject go) { return go.InScene && go.activeInHierarchy; }

		internal static List<GameObject> ActiveSubtree(GameObject root) { return Subtree(root).FindAll(Live); }

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
			return list;
		}

		static List<Component> EngineComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!(c is MonoBehaviour) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			return list;
		}

		// ---- lifecycle ----

		internal static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			return c;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && Live(c.owner)) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null, false, false); }
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed) { mb.onEnableCalled = true; Invoke(mb, "OnEnable", null, false, false); }
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Invoke(mb, "OnDisable", null, false, false);
		}

		internal static void ActivationChanged(GameObject root, List<GameObject> before)
		{
			foreach (GameObject go in Subtree(root))
			{
				bool was = before.Contains(go), now = Live(go);
				if (was == now) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) { if (now) Awaken(mb); else Disable(mb); }
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || mb.owner == null || !Live(mb.owner)) return;
			if (mb.enabled) Awaken(mb); else Disable(mb);
		}

		// ---- reflection calls and messages ----

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name;
			if (!methodCache.TryGetValue(key, out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t.Assembly != engineAssembly; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				methodCache[key] = found = list.ToArray();
			}
			foreach (MethodInfo m in found) if (m.GetParameters().Length == (withArg ? 1 : 0)) return m;
			return found.Length > 0 ? found[0] : null;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value, bool withArg, bool required = true)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null)
			{
				if (required) Debug.LogError("Method " + name + " not found on " + mb.GetType().Name);
				return null;
			}
			object[] args = new object[m.GetParameters().Length];
			if (args.Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, pt);
				args[0] = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static void SendMessage(GameObject go, string name, object value, bool withArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), name, withArg) != null)
				{
					received = true;
					Invoke(mb, name, value, withArg);
				}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Debug.LogException(e); return; }
			object y = c.routine.Current;
			c.waitFor = y;
			c.resumeFrame = Time.frameCount;
			if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			else if (y is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || (c.owner.owner != null && !Live(c.owner.owner))) { c.done = true; continue; }
				bool ready;
				if (c.waitFor is WaitForSeconds) ready = Time.time >= c.resumeTime - 1e-5f;
				else if (c.waitFor is Coroutine inner) ready = inner.done;
				else ready = Time.frameCount > c.resumeFrame;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time - 1e-5f) continue;
				if (i.rate < 0f) invokes.Remove(i); else i.time += Math.Max(i.rate, FrameTime);
				Invoke(i.owner, i.method, null, false);
			}
		}

		// ---- destruction and levels ----

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
				if (Time.time >= d.Value - 1e-5f) { timedDestroys.Remove(d); Object.Destroy(d.Key); }
			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in SceneObjects())
					if (go.transform.parentValue == null && !go.dontDestroyOnLoad) DestroyNow(go);
				if (!levelNames.Contains(level)) levelNames.Add(level);
				// This index counts the order in which level names were first loaded since Reset,
				// starting at 0. It is not the build index that Unity passes to OnLevelWasLoaded.
				int index = levelNames.IndexOf(level);
				Application.SetLoadedLevel(level);
				Time.LevelLoaded();
				foreach (MonoBehaviour mb in LiveBehaviours()) Invoke(mb, "OnLevelWasLoaded", index, true, false);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				List<GameObject> sub = Subtree(go);
				foreach (GameObject g in sub)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed)
						{
							if (Live(g)) Disable(mb);
							if (mb.awoken) Invoke(mb, "OnDestroy", null, false, false);
						}
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				foreach (GameObject g in sub)
				{
					allObjects.Remove(g);
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if (obj is Component comp)
			{
				// Destroying a Transform is silently ignored here, where Unity logs an error.
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb)
				{
					if (Live(comp.owner)) Disable(mb);
					if (mb.awoken) Invoke(mb, "OnDestroy", null, false, false);
				}
				comp.owner.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Objects that are not GameObjects or components are copied shallowly with
				// MemberwiseClone, so a cloned Material shares its colour and texture tables with
				// the original, unlike the independent copy Unity makes.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject clone = CloneTree(src, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			clone.name = src.name + "(Clone)";
			clone.transform.localPosition = position ?? src.transform.position;
			clone.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (GameObject g in Subtree(clone))
				if (Live(g))
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed) Awaken(mb);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			dst.activeSelfValue = src.activeSelfValue;
			Transform t = dst.transform;
			map[src] = dst;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = Attach(dst, c.GetType());
				map[c] = nc;
				pairs.Add(c);
				pairs.Add(nc);
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneTree(child.gameObject, t, map, pairs);
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			src.CopyTo(dst);
			for (Type t = src.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && f.IsPublic)
						f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
