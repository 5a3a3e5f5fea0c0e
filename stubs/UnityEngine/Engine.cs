// Stand-in for the Unity engine (not rebuilt): the frame loop and the services around it (scenes,
// prefabs, coroutines, time, input, the device's storage, logging). Engine is the stand-in's one
// addition: the host (example/) registers scenes and prefabs with it and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		public static int frameCount { get; private set; }
		/// <summary>Exceptions thrown by the scripts; as in Unity they are logged and the frame goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Queue<AsyncOperation> pendingLoads = new Queue<AsyncOperation>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<GameObject> built = new List<GameObject>();
		static int building;

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public int frame;
		}

		/// <summary>A fresh engine: every object gone, nothing registered, PlayerPrefs read anew.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = go.transform.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); routines.Clear(); pendingLoads.Clear();
			scenes.Clear(); prefabs.Clear(); errors.Clear();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
			Input.acceleration = new Vector3(0, 0, 0);
			PlayerPrefs.Reload();
		}

		/// <summary>Scenes are registered in build order: their index is their place here.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void AddPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
		public static IEnumerable<GameObject> RootObjects() { return ActiveObjects().Where(go => go.transform.parent == null); }

		/// <summary>One frame: Starts, a scene load, FixedUpdate, Update, coroutines, LateUpdate, destruction.</summary>
		public static void Frame()
		{
			frameCount++;
			foreach (Behaviour b in pendingStart.ToList())
			{
				if (b.destroyed)
					pendingStart.Remove(b);
				else if (b.isActiveAndEnabled)
				{
					pendingStart.Remove(b);
					b.started = true;
					Send(b, "Start");
				}
			}
			if (pendingLoads.Count > 0)
				LoadScene(pendingLoads.Dequeue());
			// Unlike Unity, which runs FixedUpdate zero or more times a frame by elapsed real
			// time, this stub runs it once a frame, or not at all while timeScale is 0. Each frame
			// advances Time.time by exactly 0.02 s times timeScale.
			Time.deltaTime = fixedStep;
			if (Time.timeScale > 0)
				Broadcast("FixedUpdate");
			Time.deltaTime = fixedStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Broadcast("Update");
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r))
					continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (Ready(r) && !Step(r))
					routines.Remove(r);
			}
			Broadcast("LateUpdate");
			while (pendingDestroy.Count > 0)
			{
				List<Object> doomed = pendingDestroy.ToList();
				pendingDestroy.Clear();
				doomed.ForEach(Kill);
			}
		}

		internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(go => go.activeInHierarchy).ToList(); }
		internal static IEnumerable<Component> ActiveComponents() { return ActiveObjects().SelectMany(go => go.components).Where(c => !c.destroyed).ToList(); }

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			if (building > 0)
				built.Add(go);
		}

		internal static void Added(Component component)
		{
			if (building == 0 && component is Behaviour b && component.gameObject.activeInHierarchy)
				Wake(b);
		}

		/// <summary>Awake, then OnEnable, the first time a behaviour's object is active.</summary>
		static void Wake(Behaviour b)
		{
			if (b.awoken)
			{
				if (b.enabled)
					Send(b, "OnEnable");
				return;
			}
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled && !b.destroyed)
				Send(b, "OnEnable");
			pendingStart.Add(b);
		}

		internal static void Activated(GameObject go)
		{
			if (building > 0)
				return;
			go.components.OfType<Behaviour>().ToList().ForEach(Wake);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Activated(child.gameObject);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				if (b.awoken && b.enabled)
					Send(b, "OnDisable");
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Deactivated(child.gameObject);
		}

		/// <summary>What a scene or prefab holds is built first; then its active objects wake, in order.</summary>
		static T Build<T>(Func<T> build)
		{
			building++;
			try
			{
				return build();
			}
			finally
			{
				if (--building == 0)
				{
					List<GameObject> made = built.ToList();
					built.Clear();
					foreach (GameObject go in made)
						if (go.activeInHierarchy)
							go.components.OfType<Behaviour>().Where(b => !b.awoken).ToList().ForEach(Wake);
				}
			}
		}

		internal static Object Instantiate(Object original)
		{
			Prefab prefab = original as Prefab;
			// Only a prefab from Resources.Load can be instantiated here. A live GameObject or
			// component throws ArgumentException, while Unity clones it.
			if (prefab == null)
				throw new ArgumentException("The Object you want to instantiate is null or not a prefab.");
			return Build(prefab.build);
		}

		internal static Object LoadPrefab(string path)
		{
			Func<GameObject> build;
			return prefabs.TryGetValue(path, out build) ? new Prefab { name = path, build = build } : null;
		}

		class Prefab : Object
		{
			public Func<GameObject> build;
		}

		internal static AsyncOperation RequestLoad(string sceneName)
		{
			AsyncOperation load = new AsyncOperation { sceneName = sceneName };
			pendingLoads.Enqueue(load);
			return load;
		}

		internal static string SceneName(int index) { return scenes[index].Key; }

		/// <summary>Every root object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		static void LoadScene(AsyncOperation load)
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keep)
					Kill(go);
			Action build = scenes.First(s => s.Key == load.sceneName).Value;
			Build(() => { build(); return 0; });
			Application.loadedLevelName = load.sceneName;
			load.isDone = true;
		}

		internal static void Destroy(Object obj)
		{
			if (!pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToList())
					Kill(child.gameObject);
				foreach (Component c in go.components.ToList())
					KillComponent(c, active);
				go.destroyed = go.transform.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else
			{
				Component component = (Component)obj;
				KillComponent(component, component.gameObject.activeInHierarchy);
				component.gameObject.components.Remove(component);
			}
		}

		static void KillComponent(Component c, bool active)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken)
			{
				if (active && b.enabled)
					Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.destroyed = true;
			routines.RemoveAll(r => ReferenceEquals(r.owner, c));
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in ActiveObjects())
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
					if (b.started && b.enabled && !b.destroyed && go.activeInHierarchy)
						Send(b, message);
		}

		/// <summary>Calls a method of that name taking the value (or nothing), if the behaviour has one.</summary>
		internal static object Send(Behaviour b, string name, object value = null)
		{
			MethodInfo method;
			if (value == null)
			{
				if (!messages.TryGetValue((b.GetType(), name), out method))
					messages[(b.GetType(), name)] = method = FindMethod(b.GetType(), name, null);
			}
			else
				method = FindMethod(b.GetType(), name, value) ?? FindMethod(b.GetType(), name, null);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name, object value)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && (value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)))
						return m;
				}
			return null;
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			if (routine != null)
			{
				r.stack.Push(routine);
				if (Step(r))
					routines.Add(r);
			}
			return new Coroutine();
		}

		/// <summary>Runs the routine to its next yield; false once it has finished.</summary>
		static bool Step(Routine r)
		{
			r.frame = frameCount;
			while (r.stack.Count > 0)
			{
				try
				{
					if (!r.stack.Peek().MoveNext())
					{
						r.stack.Pop();
						continue;
					}
				}
				catch (Exception e)
				{
					Report(e);
					return false;
				}
				object yielded = r.stack.Peek().Current;
				if (yielded is IEnumerator)
				{
					r.stack.Push((IEnumerator)yielded);
					continue;
				}
				WaitForSeconds wait = yielded as WaitForSeconds;
				// A yielded Coroutine resumes the next frame here, without waiting for that
				// coroutine to finish as Unity does. So does any value other than an IEnumerator,
				// WaitForSeconds or AsyncOperation.
				r.wait = wait != null ? (object)(Time.time + wait.seconds) : yielded;
				return true;
			}
			return false;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is float)
				return Time.time >= (float)r.wait - 0.0001f;
			if (r.wait is AsyncOperation)
				return ((AsyncOperation)r.wait).isDone;
			return frameCount > r.frame;
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A scene load; done once the scene is loaded.</summary>
	public class AsyncOperation
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads in the next frame, after the pending Starts.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered at that path, or null.</summary>
		public static Object Load(string path) { return Engine.LoadPrefab(path); }
		/// <summary>Nothing to free here.</summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>The device's sensors, set by the host.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>The device's storage: a file named by PLAYERPREFS_FILE, else PlayerPrefs.txt here.</summary>
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		internal static void Reload() { loadedFrom = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") { return Values.ContainsKey(key) ? Values[key] : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		/// <summary>
		/// A newline in the value is stored as a space, unlike Unity, which keeps it.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value.Replace('\n', ' '); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		/// <summary>
		/// Only this call writes the file, whereas Unity also writes PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }
	}
}
