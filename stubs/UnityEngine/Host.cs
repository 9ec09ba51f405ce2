// The stand-in engine's host API (Unity has no such class): it does the part of the Unity player that runs the
// frame loop — steps frames at a fixed delta, calls the MonoBehaviour messages in Unity's order, resumes
// coroutines, destroys objects at the end of the frame, loads scenes through builders the host registers (the
// scenes themselves are not here), feeds input, and resets all engine state between tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> s_Destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static readonly List<GameObject> s_PendingAwake = new List<GameObject>();
		static int s_Building;
		static string s_PendingScene;
		static float s_FixedAccumulator;

		/// <summary>Scene names in build order (Application.LoadLevel(int) and SceneManager use the index).</summary>
		internal static readonly List<string> Scenes = new List<string>();

		/// <summary>The registered scene names, in build order.</summary>
		public static IReadOnlyList<string> SceneNames => Scenes;

		/// <summary>Seconds each stepped frame lasts before Time.timeScale.</summary>
		public static float FrameDelta = 0.02f;

		/// <summary>Called after a scene has loaded, with its name.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Called with key and new value after every PlayerPrefs.Set*.</summary>
		public static Action<string, string> PrefChanged;

		/// <summary>Everything Debug.Log* wrote, exceptions included.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Exceptions thrown by the game's code while the host ran it.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool QuitRequested { get; internal set; }

		/// <summary>Forgets every object, scene builder, input, pref and time; PlayerPrefs are read again from dataPath.</summary>
		public static void Reset(string dataPath = null)
		{
			// A new start has none of the last run's objects: what still points at them sees them as destroyed.
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_Builders.Clear();
			s_PendingAwake.Clear();
			s_Building = 0;
			s_PendingScene = null;
			s_FixedAccumulator = 0f;
			Scenes.Clear();
			SceneLoaded = null;
			PrefChanged = null;
			Log.Clear();
			Exceptions.Clear();
			QuitRequested = false;
			FrameDelta = 0.02f;
			Application.Reset(dataPath);
			Time.Reset();
			Random.InitState(0);
			Input.Reset();
			PlayerPrefs.Reload();
			Physics.ResetState();
			GUI.ResetState();
			Resources.ResetState();
		}

		/// <summary>Registers the function that builds a scene's objects when the scene is loaded.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			if (!Scenes.Contains(name)) Scenes.Add(name);
			s_Builders[name] = builder;
		}

		/// <summary>Loads a scene now, as the player does at start.</summary>
		public static void LoadScene(string name)
		{
			s_PendingScene = name;
			ProcessSceneLoad();
		}

		/// <summary>
		/// Runs <paramref name="build"/> the way a scene is loaded: Awake and OnEnable of what it creates wait until
		/// it returns, so the inspector values it sets are in place first.
		/// </summary>
		public static void Build(Action build)
		{
			s_Building++;
			try
			{
				build();
			}
			finally
			{
				s_Building--;
			}
			if (s_Building == 0)
			{
				GameObject[] pending = s_PendingAwake.ToArray();
				s_PendingAwake.Clear();
				foreach (GameObject go in pending) Awaken(go);
			}
		}

		/// <summary>Steps the given number of frames.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Steps frames for the given seconds of unscaled time.</summary>
		public static void StepSeconds(float seconds) => Step(Math.Max(1, Mathf.CeilToInt(seconds / FrameDelta)));

		static void Frame()
		{
			Time.BeginFrame(FrameDelta);
			Input.BeginFrame();
			s_FixedAccumulator += Time.deltaTime;
			while (Time.timeScale > 0f && s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				RunStarts();
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Resume(Coroutine.Waits.FixedStep);
				Time.deltaTime = dt;
			}
			RunStarts();
			Broadcast("Update");
			Resume(Coroutine.Waits.Frame);
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			Broadcast("OnGUI");
			ProcessDestroys();
			ProcessSceneLoad();
		}

		// ---- input for the next frames ----

		/// <summary>Holds a key (by KeyCode name: "escape", "i", "1"), button or virtual name ("joystick button 2") down (for the given frames; -1 until released).</summary>
		public static void Hold(string name, int frames = -1) => Input.Hold(name, frames);

		/// <summary>Holds a key down for the next frame only (one GetKeyDown/GetButtonDown, then one Up).</summary>
		public static void Press(string name) => Input.Hold(name, 1);

		public static void Release(string name) => Input.Release(name);

		/// <summary>Sets an axis ("X axis", "Y axis" ...) until set again; 0 releases it.</summary>
		public static void SetAxis(string name, float value) => Input.SetAxis(name, value);

		/// <summary>Text that Input.inputString gives in the next frame.</summary>
		public static void Type(string text) => Input.Type(text);

		public static void SetJoystickNames(params string[] names) => Input.s_Joysticks = names;

		/// <summary>What OnGUI drew in the last frame, in call order.</summary>
		public static IReadOnlyList<GuiDraw> Drawn => GUI.Drawn;

		/// <summary>A silent clip of the given length (a track whose length the game reads).</summary>
		public static AudioClip SilentClip(float seconds) => new AudioClip { m_Length = seconds };

		/// <summary>Unticks a pair in the physics layer collision matrix (a project setting): their colliders pass through each other.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) => Physics.IgnoreLayers(layer1, layer2);

		/// <summary>Makes Resources.Load(path) give this asset.</summary>
		public static void RegisterResource(string path, Object asset) => Resources.Register(path, asset);

		/// <summary>
		/// Turns a GameObject tree into a prefab asset: it leaves the scene (no messages, not found, kept across loads)
		/// and only its Instantiate copies live. Build it inside Build() so that it never wakes.
		/// </summary>
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (GameObject go in root.SelfAndDescendants())
			{
				go.m_Prefab = true;
				s_Objects.Remove(go);
				s_PendingAwake.Remove(go);
			}
			return root;
		}

		// ---- registry ----

		internal static void Register(GameObject go) => s_Objects.Add(go);

		/// <summary>Every GameObject not destroyed, in creation order.</summary>
		internal static IEnumerable<GameObject> LiveObjects() => s_Objects.Where(g => !g.m_Destroyed).ToList();

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed) continue;
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour mb) list.Add(mb);
				}
			}
			return list;
		}

		static bool Running(MonoBehaviour mb) => mb.IsAlive && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (Running(mb) && mb.m_Started) Messages.Call(mb, message, null);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!Running(mb) || mb.m_Started) continue;
					mb.m_Started = true;
					any = true;
					Messages.Call(mb, "Start", null);
				}
			}
		}

		// ---- life cycle ----

		/// <summary>Awake and OnEnable for everything in the tree that is now active (deferred while building).</summary>
		internal static void Awaken(GameObject root)
		{
			if (s_Building > 0)
			{
				if (!s_PendingAwake.Contains(root)) s_PendingAwake.Add(root);
				return;
			}
			foreach (GameObject go in root.SelfAndDescendants().ToList())
			{
				if (!go.activeInHierarchy || go.m_Prefab) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || !mb.IsAlive || !go.activeInHierarchy) continue;
					if (!mb.m_Awoken)
					{
						mb.m_Awoken = true;
						Messages.Call(mb, "Awake", null);
					}
					if (mb.IsAlive && mb.enabled && !mb.m_OnEnableCalled && go.activeInHierarchy)
					{
						mb.m_OnEnableCalled = true;
						Messages.Call(mb, "OnEnable", null);
					}
				}
			}
		}

		/// <summary>OnDisable for what was running in a tree that has just become inactive; its coroutines stop.</summary>
		internal static void Deactivated(GameObject root)
		{
			foreach (GameObject go in root.SelfAndDescendants().ToList())
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					mb.StopAllCoroutines();
					if (mb.m_OnEnableCalled)
					{
						mb.m_OnEnableCalled = false;
						Messages.Call(mb, "OnDisable", null);
					}
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.IsAlive || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled)
			{
				if (!mb.m_Awoken || s_Building > 0)
				{
					Awaken(mb.gameObject);
					return;
				}
				if (!mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = true;
					Messages.Call(mb, "OnEnable", null);
				}
			}
			else if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.Call(mb, "OnDisable", null);
			}
		}

		internal static void AddCoroutine(Coroutine c) => s_Coroutines.Add(c);

		static void Resume(Coroutine.Waits phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.Ready(phase)) c.Step();
			}
			s_Coroutines.RemoveAll(c => c.Done);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay) => s_Destroys.Add((obj, Time.time + delay));

		static void ProcessDestroys()
		{
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.at > Time.time) continue;
				s_Destroys.Remove(d);
				if (d.obj) DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				List<GameObject> tree = go.SelfAndDescendants().ToList();
				if (go.activeInHierarchy) Deactivated(go);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_Awoken) Messages.Call(mb, "OnDestroy", null);
					}
				}
				go.transform.parent?.m_Children.Remove(go.transform);
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
				}
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					if (mb.m_OnEnableCalled)
					{
						mb.m_OnEnableCalled = false;
						Messages.Call(mb, "OnDisable", null);
					}
					if (mb.m_Awoken) Messages.Call(mb, "OnDestroy", null);
				}
				c.m_Destroyed = true;
				c.m_GameObject?.m_Components.Remove(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		// ---- scenes ----

		internal static void RequestScene(string name) => s_PendingScene = name;

		static void ProcessSceneLoad()
		{
			if (s_PendingScene == null) return;
			string name = s_PendingScene;
			s_PendingScene = null;
			foreach (GameObject go in LiveObjects())
			{
				if (go.transform.parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyNow(go);
			}
			s_Destroys.RemoveAll(d => !d.obj);
			Application.SetLoadedLevel(name);
			if (s_Builders.TryGetValue(name, out Action builder)) Build(builder);
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (Running(mb)) Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
			}
			SceneLoaded?.Invoke(name);
		}
	}
}
