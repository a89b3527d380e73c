// Stand-in for Unity's player loop (Unity 4 engine): holds the scene's objects and runs the frames the
// console start and the tests drive: Reset, Step, Run, LoadFirstScene, PressKey.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, KeyValuePair<bool, AsyncOperation>>> pendingLevels = new List<KeyValuePair<string, KeyValuePair<bool, AsyncOperation>>>();
		static double fixedAccumulator;
		static bool destroyedSome;

		/// <summary>Bumped whenever objects enter or leave the scene or change active state (FindObjectsOfType cache).</summary>
		internal static int sceneVersion;
		const int FixedPhase = 0, UpdatePhase = 1, LatePhase = 2;

		/// <summary>Frames run since the start (or the last Reset).</summary>
		public static int Frame { get; private set; }

		/// <summary>Raised once per frame, after Update.</summary>
		public static event Action OnFrame;

		/// <summary>Raised by Reset: other stand-ins clear their statics here.</summary>
		public static event Action OnReset;

		/// <summary>True after Application.Quit (or Host.Quit); Step then does nothing.</summary>
		public static bool HasQuit { get; private set; }

		/// <summary>Messages of LogError/LogException since the start (or the last Reset).</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Destroys everything and clears time, input, prefs cache, assets and settings.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			sceneVersion++;
			pendingDestroys.Clear();
			pendingLevels.Clear();
			Coroutines.Reset();
			Invokes.Reset();
			Frame = 0;
			fixedAccumulator = 0;
			HasQuit = false;
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			Application.ReadSettings();
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
			AssetBundle.UnloadAllBundles();
			if (OnReset != null) OnReset();
		}

		/// <summary>Loads a scene at once (outside the frame loop), as the player does at start.</summary>
		public static void LoadFirstScene(string name)
		{
			LoadLevelNow(name, false);
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>A finger on the screen for the next frame (mouse button 0 and one touch), moved by (dx, dy) pixels.</summary>
		public static void PressMouse(float dx = 0f, float dy = 0f) { Input.PressFinger(new Vector2(dx, dy)); }

		/// <summary>Runs frames for this many seconds of unscaled time (0.02 s a frame).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.FrameStep);
			for (int i = 0; i < frames && !HasQuit; i++) Step();
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, Invoke, LateUpdate, end of frame.</summary>
		public static void Step()
		{
			if (HasQuit) return;
			// A Destroy called between frames (a click, swipe or key of the start) belongs to the frame that
			// handled that input, so it takes effect before this frame's coroutines resume.
			RunDestroys();
			Frame++;
			Time.Advance();
			Input.BeginFrame();

			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					CallAll(FixedPhase);
					Coroutines.Resume(CoroutinePhase.Fixed);
					Physics.Step();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					Time.inFixedStep = false;
				}
			}
			RunStarts();
			CallAll(UpdatePhase);
			if (OnFrame != null)
			{
				try { OnFrame(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			Coroutines.Resume(CoroutinePhase.Update);
			Invokes.Run();
			CallAll(LatePhase);
			Coroutines.Resume(CoroutinePhase.EndOfFrame);
			RunDestroys();
			RunLevelLoads();
			Coroutines.Compact();
			if (destroyedSome)
			{
				destroyedSome = false;
				objects.RemoveAll(go => go.destroyed);
				components.RemoveAll(c => c.destroyed || !c.registered);
			}
		}

		/// <summary>Sends OnApplicationQuit to every active object, then saves PlayerPrefs.</summary>
		public static void Quit()
		{
			if (HasQuit) return;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !c.registered || !c.gameObject.activeInHierarchy) continue;
				Callbacks cb = c.callbacks;
				if (cb.OnApplicationQuit != null) Messages.Call(c, cb.OnApplicationQuit);
			}
			PlayerPrefs.Save();
			HasQuit = true;
		}

		// ---- callbacks ----

		static void CallAll(int phase)
		{
			int count = components.Count;   // added during the pass wait for the next one; removal is at frame end
			for (int i = 0; i < count && i < components.Count; i++)
			{
				Component c = components[i];
				if (!c.isOn || !c.started || c.destroyed) continue;
				Callback m = c.callbacks.perFrame[phase];
				if (m != null) Messages.Call(c, m);
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				int count = components.Count;
				for (int i = 0; i < count && i < components.Count; i++)
				{
					Component c = components[i];
					if (c.started || !c.isOn || c.destroyed) continue;
					c.started = true;
					any = true;
					Callbacks cb = c.callbacks;
					if (cb.Start != null) Messages.Call(c, cb.Start);
				}
				if (!any) return;
			}
		}

		/// <summary>Brings one component up to date with its object's state: Awake, OnEnable, OnDisable.</summary>
		internal static void RefreshState(Component c)
		{
			if (!c.registered || c.destroyed) return;
			GameObject go = c.gameObject;
			Callbacks cb = c.callbacks;
			if (!go.activeInHierarchy)
			{
				if (c.isOn)
				{
					c.isOn = false;
					if (cb.OnDisable != null) Messages.Call(c, cb.OnDisable);
				}
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				if (cb.Awake != null) Messages.Call(c, cb.Awake);
				if (c.destroyed || !go.activeInHierarchy) return;
			}
			Behaviour b = c as Behaviour;
			bool on = b == null || b.enabled;
			if (on && !c.isOn)
			{
				c.isOn = true;
				if (cb.OnEnable != null) Messages.Call(c, cb.OnEnable);
			}
			else if (!on && c.isOn)
			{
				c.isOn = false;
				if (cb.OnDisable != null) Messages.Call(c, cb.OnDisable);
			}
		}

		internal static void RegisterComponent(Component c)
		{
			if (c.registered) return;
			c.registered = true;
			sceneVersion++;
			if (c.callbacks.any) components.Add(c);
			RefreshState(c);
		}

		/// <summary>Adds a built tree (not in the scene yet) to the scene: Awake/OnEnable for its active parts.</summary>
		internal static void EnterScene(GameObject root)
		{
			EnterScene(new List<GameObject> { root });
		}

		internal static void EnterScene(List<GameObject> roots)
		{
			sceneVersion++;
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots)
			{
				ComputeActive(root);
				Collect(root, all);
			}
			foreach (GameObject go in all)
			{
				go.inScene = true;
				objects.Add(go);
			}
			foreach (GameObject go in all)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || c.registered) continue;
					c.registered = true;
					if (c.callbacks.any) components.Add(c);
				}
			}
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray()) RefreshState(c);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
		}

		/// <summary>Sets the cached activeInHierarchy of a tree without callbacks.</summary>
		internal static void ComputeActive(GameObject go)
		{
			Transform p = go.transform.parent;
			go.activeHierarchyValue = go.activeSelfValue && (p == null || p.gameObject.activeHierarchyValue);
			foreach (Transform child in go.transform.children) ComputeActive(child.gameObject);
		}

		/// <summary>After SetActive or a parent change: recomputes activeInHierarchy below go and runs the callbacks.</summary>
		internal static void UpdateActive(GameObject go)
		{
			List<GameObject> changed = new List<GameObject>();
			Recompute(go, changed);
			if (!go.inScene || changed.Count == 0) return;
			sceneVersion++;
			foreach (GameObject g in changed)
			{
				if (!g.activeInHierarchy) Coroutines.StopAll(g);
				foreach (Component c in g.components.ToArray()) RefreshState(c);
			}
		}

		static void Recompute(GameObject go, List<GameObject> changed)
		{
			Transform p = go.transform.parent;
			bool value = go.activeSelfValue && (p == null || p.gameObject.activeHierarchyValue);
			if (value == go.activeHierarchyValue) return;
			go.activeHierarchyValue = value;
			changed.Add(go);
			foreach (Transform child in go.transform.children) Recompute(child.gameObject, changed);
		}

		/// <summary>Adds the components that [RequireComponent] asks for and that are missing.</summary>
		internal static void RequireComponents(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				foreach (RequireComponent rc in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
				{
					foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					{
						if (t == null || go.GetComponent(t) != null) continue;
						Component added = go.AddComponentNoCallbacks(t);
						if (go.inScene) RegisterComponent(added);
					}
				}
			}
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeDouble + delay - 1e-6));
		}

		static void RunDestroys()
		{
			if (pendingDestroys.Count == 0) return;
			List<Object> due = new List<Object>();
			for (int i = pendingDestroys.Count - 1; i >= 0; i--)
			{
				if (pendingDestroys[i].Value > Time.timeDouble) continue;
				due.Insert(0, pendingDestroys[i].Key);
				pendingDestroys.RemoveAt(i);
			}
			foreach (Object obj in due) DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) DestroyTree((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			Callbacks cb = c.callbacks;
			if (c.isOn)
			{
				c.isOn = false;
				if (cb.OnDisable != null) Messages.Call(c, cb.OnDisable);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Coroutines.Stop(mb, null);
				Invokes.Cancel(mb, null);
			}
			if (c.awoken && cb.OnDestroy != null) Messages.Call(c, cb.OnDestroy);
			c.destroyed = true;
			c.registered = false;
			destroyedSome = true;
			sceneVersion++;
			if (c.gameObject != null) c.gameObject.components.Remove(c);
		}

		static void DestroyTree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root, all);
			foreach (GameObject go in all)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!c.isOn) continue;
					c.isOn = false;
					Callbacks cb = c.callbacks;
					if (cb.OnDisable != null) Messages.Call(c, cb.OnDisable);
				}
			}
			foreach (GameObject go in all)
			{
				Coroutines.StopAll(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour) Invokes.Cancel((MonoBehaviour)c, null);
			}
			foreach (GameObject go in all)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!c.awoken || c.destroyed) continue;
					Callbacks cb = c.callbacks;
					if (cb.OnDestroy != null) Messages.Call(c, cb.OnDestroy);
				}
			}
			foreach (GameObject go in all)
			{
				foreach (Component c in go.components)
				{
					c.destroyed = true;
					c.registered = false;
				}
				go.destroyed = true;
				go.inScene = false;
			}
			destroyedSome = true;
			sceneVersion++;
			root.transform.RemoveFromParent();
		}

		// ---- levels ----

		internal static void QueueLevel(string name, bool additive, AsyncOperation op)
		{
			pendingLevels.Add(new KeyValuePair<string, KeyValuePair<bool, AsyncOperation>>(name, new KeyValuePair<bool, AsyncOperation>(additive, op)));
		}

		static void RunLevelLoads()
		{
			for (int guard = 0; guard < 100 && pendingLevels.Count > 0; guard++)
			{
				var next = pendingLevels[0];
				pendingLevels.RemoveAt(0);
				LoadLevelNow(next.Key, next.Value.Key);
				if (next.Value.Value != null) next.Value.Value.done = true;
			}
		}

		/// <summary>Destroys the roots not kept by DontDestroyOnLoad (unless additive), then adds the scene's roots.</summary>
		internal static void LoadLevelNow(string name, bool additive)
		{
			GameObject scene = AssetTree.LoadScene(name);
			if (scene == null)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject root in objects.ToArray())
				{
					if (root.destroyed || root.transform.parent != null || root.dontDestroyOnLoad) continue;
					KeepMarked(root.transform);
					DestroyTree(root);
				}
				Application.loadedLevelName = name;
			}
			List<GameObject> roots = new List<GameObject>();
			foreach (Transform child in scene.transform.children.ToArray())
			{
				child.RemoveFromParent();
				roots.Add(child.gameObject);
			}
			scene.destroyed = true;
			EnterScene(roots);
		}

		/// <summary>Objects under a root that goes away but marked DontDestroyOnLoad become roots and stay.</summary>
		static void KeepMarked(Transform t)
		{
			foreach (Transform child in t.children.ToArray())
			{
				if (child.gameObject.dontDestroyOnLoad) child.parent = null;
				else KeepMarked(child);
			}
		}
	}
}
