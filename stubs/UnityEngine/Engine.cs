// Stand-in for the engine's player loop (UnityEngine): a stand-in-only class that the start and
// the tests drive. It keeps the live objects, sends the lifecycle messages, copies objects for
// Instantiate, loads scenes built in code, and runs frames at 50 per second of unscaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct GUIDraw
	{
		public string kind;
		public Rect rect;
		public string text;
	}

	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static readonly List<GameObject> deferred = new List<GameObject>();
		static int deferDepth;
		static int pendingLoad = -1;

		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();
		static bool fingerDown, fingerBegan;
		static Vector2 fingerAt, fingerLast;
		internal static Touch[] touches = new Touch[0];

		internal static readonly List<GUIDraw> guiPass = new List<GUIDraw>();
		internal static readonly List<KeyValuePair<string, Vector2?>> clicksQueued = new List<KeyValuePair<string, Vector2?>>();
		internal static readonly List<KeyValuePair<string, Vector2?>> clicks = new List<KeyValuePair<string, Vector2?>>();
		internal static float slideValue;

		/// <summary>What the last GUI pass drew with its kind, rect and text.</summary>
		public static List<GUIDraw> LastGUI = new List<GUIDraw>();
		/// <summary>Set by Application.Quit; the host ends its loop.</summary>
		public static bool quitRequested;

		/// <summary>Forgets every object, scene, asset and input, as at a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in live.ToArray()) DestroyNow(go);
			live.Clear();
			scenes.Clear();
			assets.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			deferred.Clear();
			deferDepth = 0;
			pendingLoad = -1;
			keysDown.Clear();
			keysQueued.Clear();
			fingerDown = false;
			touches = new Touch[0];
			guiPass.Clear();
			clicks.Clear();
			clicksQueued.Clear();
			LastGUI = new List<GUIDraw>();
			quitRequested = false;
			Physics.Reset();
			Time.Reset();
			GUI.Reset();
			Debug.errorCount = 0;
			PlayerPrefs.Load(null);
			Random.InitState(1);
			Screen.width = 1024;
			Screen.height = 768;
			AudioListener.volume = 1f;
			Application.loadedLevelName = string.Empty;
			Application.loadedLevel = -1;
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void RegisterAsset(string name, Object asset) { assets[name] = asset; }
		internal static Object FindAsset(string name)
		{
			Object found;
			return assets.TryGetValue(name, out found) ? found : null;
		}

		/// <summary>A prefab: an asset object that never runs and outlives scene loads.</summary>
		public static GameObject NewPrefab(string name, params Type[] componentTypes)
		{
			deferDepth++;
			GameObject go = new GameObject(name);
			MarkAsset(go);
			deferDepth--;
			foreach (Type t in componentTypes) go.AddComponent(t);
			return go;
		}

		internal static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			live.Remove(go);
			deferred.Remove(go);
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		public static IEnumerable<GameObject> LiveObjects() { return live.ToArray(); }

		/// <summary>The first active object of that name.</summary>
		public static GameObject FindActive(string name)
		{
			foreach (GameObject go in live)
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		// ---- input from the host ----
		public static void PressKey(KeyCode key) { keysQueued.Add(key); }
		/// <summary>Puts a finger down at a screen point (y up from the bottom), or moves it.</summary>
		public static void Touch(float x, float y)
		{
			if (!fingerDown)
			{
				fingerDown = true;
				fingerBegan = true;
				fingerLast = new Vector2(x, y);
			}
			fingerAt = new Vector2(x, y);
		}
		public static void Release() { fingerDown = false; }
		/// <summary>Clicks the IMGUI button drawn with this caption in the next GUI pass.</summary>
		public static void Click(string caption) { clicksQueued.Add(new KeyValuePair<string, Vector2?>(caption, null)); }
		/// <summary>Clicks the IMGUI control under a GUI point (y down from the top); a slider takes value.</summary>
		public static void ClickAt(float x, float y, float value = 0f)
		{
			slideValue = value;
			clicksQueued.Add(new KeyValuePair<string, Vector2?>(null, new Vector2(x, y)));
		}

		// ---- scenes ----
		public static void LoadLevel(string name)
		{
			for (int i = 0; i < scenes.Count; i++)
			{
				if (scenes[i].Key == name) { pendingLoad = i; return; }
			}
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < scenes.Count) pendingLoad = index;
			else Debug.LogError("Scene with build index " + index + " couldn't be loaded.");
		}

		static void PerformLoad(int index)
		{
			pendingLoad = -1;
			foreach (GameObject go in live.ToArray())
			{
				if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) DestroyNow(go);
			}
			Physics.Reset();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.timeSinceLevelLoad = 0f;
			deferDepth++;
			try { scenes[index].Value(); }
			finally { EndDefer(); }
		}

		// ---- the frame ----
		public static void Frames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			Time.BeginFrame();
			keysDown.Clear();
			keysDown.UnionWith(keysQueued);
			keysQueued.Clear();
			UpdateTouches();
			clicks.Clear();
			clicks.AddRange(clicksQueued);
			clicksQueued.Clear();

			foreach (MonoBehaviour b in Behaviours(false))
			{
				if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
				b.started = true;
				IEnumerator routine = Send(b, "Start") as IEnumerator;
				if (routine != null && Step(routine)) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
			}
			// Unlike Unity, which runs FixedUpdate and the physics step zero or more times a frame
			// to keep pace with fixed time, this stub runs them exactly once in each frame whose
			// time scale is above zero. Unity also skips them when the time scale is zero.
			if (Time.timeScale > 0f)
			{
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step();
				Time.inFixedStep = false;
			}
			Broadcast("Update");
			// Every coroutine here advances one step each frame, and the value it yielded is
			// ignored, so a WaitForSeconds or a nested coroutine waits only one frame, unlike
			// Unity. A coroutine is also dropped as soon as its script is disabled. Unity keeps
			// coroutines running on a disabled script and stops them only when the object is
			// deactivated or destroyed.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
			{
				if (c.Key.destroyed || !c.Key.isActiveAndEnabled || !Step(c.Value)) coroutines.Remove(c);
			}
			Broadcast("LateUpdate");
			guiPass.Clear();
			GUI.BeginPass();
			// OnGUI is sent once per frame here. Unity calls it several times a frame, once for
			// each layout, repaint and input event.
			Broadcast("OnGUI");
			LastGUI = new List<GUIDraw>(guiPass);
			clicks.Clear();

			DestroyDue();
			if (pendingLoad >= 0)
			{
				PerformLoad(pendingLoad);
				DestroyDue();
			}
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
			{
				if (d.Value <= Time.time)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			}
		}

		/// <summary>Sends OnApplicationQuit to every live script, then destroys every live object, as the engine does on quitting.</summary>
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "OnApplicationQuit");
			foreach (GameObject go in live.ToArray()) DestroyNow(go);
		}

		static void UpdateTouches()
		{
			// This stub has only one finger, with id 0. Releasing it just empties the touches, so
			// no touch ever reports TouchPhase.Ended, unlike Unity, which reports Ended for one
			// frame after the finger lifts.
			if (!fingerDown) { touches = new Touch[0]; return; }
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = fingerAt;
			t.deltaPosition = fingerAt - fingerLast;
			t.phase = fingerBegan ? TouchPhase.Began : (t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved);
			fingerBegan = false;
			fingerLast = fingerAt;
			touches = new Touch[] { t };
		}

		static bool Step(IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); return false; }
		}

		static List<MonoBehaviour> Behaviours(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in live)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.awakened && (!startedOnly || b.started)) list.Add(b);
				}
			}
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours(true))
			{
				if (!b.destroyed && b.isActiveAndEnabled) Send(b, message);
			}
		}

		/// <summary>Calls a message method by name, public or private, as the engine does.</summary>
		internal static object Send(Component target, string message, params object[] args)
		{
			MethodInfo method = FindMessage(target.GetType(), message, args.Length);
			if (method == null) return null;
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static MethodInfo FindMessage(Type type, string message, int argCount)
		{
			string key = type.FullName + ":" + message + ":" + argCount;
			MethodInfo found;
			if (messages.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && m.GetParameters().Length == argCount) { found = m; break; }
				}
				if (found != null) break;
			}
			messages[key] = found;
			return found;
		}

		// ---- lifecycle ----
		internal static void Created(GameObject go)
		{
			if (deferDepth > 0) deferred.Add(go);
			live.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (go.isAsset || deferDepth > 0 || !go.activeInHierarchy) return;
			Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awakened || b.destroyed) return;
			b.awakened = true;
			Send(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !b.enableSent)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
		}

		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			GameObject[] woken = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject go in woken)
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) Wake(c);
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset || deferDepth > 0 || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != wasActive) ActiveTree(go, now);
		}

		/// <summary>Wakes or disables go and the children whose own active flag is set.</summary>
		static void ActiveTree(GameObject go, bool now)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (now)
				{
					if (!b.awakened) Wake(b);
					else if (b.enabled && !b.enableSent) { b.enableSent = true; Send(b, "OnEnable"); }
				}
				else if (b.enableSent)
				{
					b.enableSent = false;
					Send(b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) ActiveTree(child.gameObject, now);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awakened || m.destroyed || !m.gameObject.activeInHierarchy) return;
			if (m.enabled && !m.enableSent) { m.enableSent = true; Send(m, "OnEnable"); }
			else if (!m.enabled && m.enableSent) { m.enableSent = false; Send(m, "OnDisable"); }
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keptOnLoad = true;
		}

		/// <summary>Takes effect at the end of the frame, or after the delay in seconds.</summary>
		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform here destroys its whole game object. Unity refuses to
				// destroy a Transform component and logs an error instead.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				EndComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) EndComponent(c);
			if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
			go.destroyed = true;
			live.Remove(go);
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
			if (b != null && b.awakened) Send(b, "OnDestroy");
			c.destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			deferDepth++;
			try
			{
				GameObject copy = Clone(source, map);
				copy.name = source.name + "(Clone)";
				copy.transform.m_LocalPosition = position ?? source.transform.position;
				copy.transform.m_LocalRotation = rotation ?? source.transform.rotation;
				foreach (KeyValuePair<object, object> pair in map)
				{
					if (pair.Key is Component) Serialization.CopyFields(pair.Key, pair.Value, map);
				}
				return (Object)map[original];
			}
			finally { EndDefer(); }
		}

		static GameObject Clone(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.layer = source.layer;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = Clone(child.gameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}
	}
}
