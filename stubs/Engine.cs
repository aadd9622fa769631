// Stand-in for the Unity engine (not Unity's code): the player loop that the example and the tests
// drive, 60 frames a second: scenes, Start and Update, coroutines, Invoke, the plain contact test,
// level loads and the host's device events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where logs, sounds, ads, addresses and scene loads are written.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool quitRequested { get; internal set; }

		// Stand-in sizes of a car for the contact test.
		const float CarWidth = 2.0f, CarLength = 4.5f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static HashSet<Tuple<GameObject, GameObject>> touching = new HashSet<Tuple<GameObject, GameObject>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int pendingLevel = -1;
		static AsyncOperation pendingAsync;

		class Routine { public MonoBehaviour owner; public string name; public IEnumerator steps; public int frame; public bool stopped; }
		class Timer { public MonoBehaviour owner; public string method; public float due, repeat; public bool cancelled; }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static IList<GameObject> ActiveObjects { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

		/// <summary>Builds and loads the first scene of the build list.</summary>
		public static void Start() { Load(0, false); }

		/// <summary>Forgets every object, scene, timer and setting of a run, as if the program ended;
		/// PlayerPrefs are read again from their file.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) o.DestroyTree();
			behaviours.Clear(); scenes.Clear(); routines.Clear(); timers.Clear(); touching.Clear();
			pendingLevel = -1; pendingAsync = null; quitRequested = false;
			Time.Reset(); Input.Reset(); Application.Reset(); AudioListener.Reset(); PlayerPrefs.Forget();
			Advertisement.Reset(); AdMobPlugin.Reset();
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
		public static void SetNetwork(bool on)
		{
			Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		/// <summary>The host sends the app to the background (true) or brings it back (false).</summary>
		public static void Suspend(bool paused)
		{
			foreach (MonoBehaviour b in Live()) Send(b, "OnApplicationPause", paused);
		}

		public static void RunFrames(int count)
		{
			for (int n = 0; n < count && !quitRequested; n++) Frame();
		}

		static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && IsLive(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			if (Time.timeScale > 0) Contacts();
			foreach (MonoBehaviour b in Live())
				if (b.started) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < Time.frameCount) Step(r);
			foreach (Timer t in timers.ToArray())
			{
				if (t.cancelled || t.owner.Dead) { timers.Remove(t); continue; }
				if (Time.time < t.due) continue;
				if (t.repeat < 0) timers.Remove(t);
				else t.due += t.repeat;
				Send(t.owner, t.method);
			}
			Advertisement.Tick();
			if (pendingAsync != null && pendingAsync.Advance()) { pendingLevel = pendingAsync.level; pendingAsync = null; }
			if (pendingLevel >= 0) Load(pendingLevel, true);
			behaviours.RemoveAll(b => b.Dead);
		}

		static bool IsLive(MonoBehaviour b) { return !b.Dead && b.enabled && b.gameObject.activeInHierarchy; }
		static IEnumerable<MonoBehaviour> Live() { return behaviours.ToArray().Where(IsLive); }

		internal static void RequestLoad(string name)
		{
			pendingLevel = scenes.FindIndex(s => s.Key == name);
			if (pendingLevel < 0) throw new ArgumentException("Level '" + name + "' is not in the build list");
		}

		internal static AsyncOperation RequestLoadAsync(int level)
		{
			pendingAsync = new AsyncOperation(level);
			return pendingAsync;
		}

		static void Load(int level, bool sendLoaded)
		{
			pendingLevel = -1;
			pendingAsync = null;
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.persistent) o.DestroyTree();
			behaviours.RemoveAll(b => b.Dead);
			Application.loadedLevelName = scenes[level].Key;
			Time.timeSinceLevelLoad = 0;
			Output("[scene] " + scenes[level].Key);
			int first = objects.Count;
			building = true;
			try { scenes[level].Value(); }
			finally { building = false; }
			foreach (GameObject o in objects.Skip(first).ToArray())
				if (o.transform.parent == null) Activated(o);
			if (sendLoaded)
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.Dead && b.gameObject.activeInHierarchy) Send(b, "OnLevelWasLoaded", level);
		}

		// Awake and OnEnable for the behaviours of an object that has just become active, and of
		// its active children.
		internal static void Activated(GameObject go)
		{
			if (building) return;
			foreach (MonoBehaviour b in ActiveTree(go)) Wake(b);
		}

		// OnDisable for the enabled, awoken behaviours of an active object that is about to be
		// deactivated or destroyed, and of its active children.
		internal static void Deactivating(GameObject go)
		{
			foreach (MonoBehaviour b in ActiveTree(go))
				if (b.awoken && b.enabled && !b.Dead) Send(b, "OnDisable");
		}

		// The behaviours of an active object and of its active children, each object's taken as it
		// is reached.
		static IEnumerable<MonoBehaviour> ActiveTree(GameObject go)
		{
			if (!go.activeInHierarchy) yield break;
			foreach (Transform t in go.transform.Tree())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
						yield return b;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (building || b.Dead) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.Dead) Send(b, "OnEnable");
		}

		/// <summary>Calls a message by name, private ones too; an exception is logged, as the
		/// console would show it, and play goes on.</summary>
		internal static object Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Output("[error] " + inner.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + inner.Message);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
			methods[key] = found;
			return found;
		}

		internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator steps)
		{
			if (steps == null) return;
			Routine r = new Routine { owner = owner, name = name, steps = steps };
			routines.Add(r);
			Step(r);
		}

		// Runs a coroutine to its next yield; every yield here waits one frame.
		static void Step(Routine r)
		{
			r.frame = Time.frameCount;
			bool more = false;
			if (!r.stopped && !r.owner.Dead && r.owner.gameObject.activeInHierarchy)
			{
				try { more = r.steps.MoveNext(); }
				catch (Exception e) { Output("[error] " + e.GetType().Name + " in " + r.owner.GetType().Name + " coroutine: " + e.Message); }
			}
			if (!more) routines.Remove(r);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name) r.stopped = true;
		}

		internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void CancelTimers(MonoBehaviour owner, string method)
		{
			foreach (Timer t in timers)
				if (t.owner == owner && t.method == method) t.cancelled = true;
		}

		// The plain contact test: active objects with a Rigidbody touch when they are closer than a
		// car's width on x and a car's length on z. OnCollisionEnter goes to both when a touch begins.
		static void Contacts()
		{
			List<GameObject> bodies = objects.Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody>() != null).ToList();
			HashSet<Tuple<GameObject, GameObject>> now = new HashSet<Tuple<GameObject, GameObject>>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Vector3 a = bodies[i].transform.position, b = bodies[j].transform.position;
					if (Math.Abs(a.x - b.x) < CarWidth && Math.Abs(a.z - b.z) < CarLength)
						now.Add(Tuple.Create(bodies[i], bodies[j]));
				}
			foreach (Tuple<GameObject, GameObject> pair in now.Where(p => !touching.Contains(p)).ToList())
			{
				Vector3 point = (pair.Item1.transform.position + pair.Item2.transform.position) * 0.5f;
				Collide(pair.Item1, pair.Item2, point);
				Collide(pair.Item2, pair.Item1, point);
			}
			touching = now;
		}

		static void Collide(GameObject self, GameObject other, Vector3 point)
		{
			Collision collision = new Collision(other, point);
			foreach (Component c in self.components.ToArray())
				if (c is MonoBehaviour && !self.Dead) Send((MonoBehaviour)c, "OnCollisionEnter", collision);
		}
	}
}
