// Stand-in for the Unity engine's frame loop and scene loading (UnityEngine), with the static
// services that the game's scripts call: Application, Time, Screen, Input, PlayerPrefs and Debug.
// The host registers scenes, runs frames and reports clicks, touches and collisions through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where the stand-ins print what the scripts do.</summary>
		public static TextWriter Out = Console.Out;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static int loaded = -1;
		static int pending = -1;
		static bool building;
		static long frame;
		internal static Vector2? click;
		internal static List<Drawn> drawing = new List<Drawn>();

		/// <summary>Scenes in build order: a name and the code that builds its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
		public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => o.activeInHierarchy); } }
		/// <summary>What the last OnGUI pass drew.</summary>
		public static List<Drawn> Drawn { get; private set; } = new List<Drawn>();
		public static Touch[] Touches = new Touch[0];

		/// <summary>A click at a GUI point, top-left origin, taken by the first button of the next frame that holds it.</summary>
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		/// <summary>Keeps an object and its children out of the scene, as a prefab, until Instantiate copies it.</summary>
		public static void Prefab(GameObject go)
		{
			go.live = false;
			objects.Remove(go);
		}

		public static void Collide(GameObject go, Collider other)
		{
			Collision collision = new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } };
			foreach (MonoBehaviour s in Scripts(go.components))
				if (Running(s)) Send(s, "OnCollisionEnter", collision);
		}

		public static void Frame()
		{
			frame++;
			Time.time = (float)(frame * (double)Time.deltaTime);
			Wake();
			foreach (MonoBehaviour s in Scripts())
				if (Running(s) && !s.started)
				{
					s.started = true;
					Send(s, "Start");
				}
			Broadcast("Update");
			foreach (var c in coroutines.ToArray())
				if (!c.owner || Time.time >= c.at)
				{
					coroutines.Remove(c);
					if (Running(c.owner)) Step(c.owner, c.routine);
				}
			Broadcast("LateUpdate");
			drawing = new List<Drawn>();
			GUI.matrix = Matrix4x4.identity;
			Broadcast("OnGUI");
			Drawn = drawing;
			click = null;
			if (pending >= 0) Load(pending);
		}

		public static void Load(int index)
		{
			pending = -1;
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.kept) Object.Destroy(o);
			loaded = index;
			Out.WriteLine("Loaded " + scenes[index].name);
			building = true;
			scenes[index].build();
			building = false;
			Wake();
		}
		internal static void LoadAtEndOfFrame(int index) { pending = index; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
		internal static string SceneName(int index) { return scenes[index].name; }

		/// <summary>Sends Awake to scripts on active objects that have not had it; a scene's wait until it is built.</summary>
		internal static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour s in Scripts())
				if (!s.awoken && !s.destroyed && s.gameObject.activeInHierarchy)
				{
					s.awoken = true;
					Send(s, "Awake");
				}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Step(owner, routine); }
		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		static List<MonoBehaviour> Scripts()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject o in objects.ToArray()) all.AddRange(o.components);
			return Scripts(all);
		}
		static List<MonoBehaviour> Scripts(List<Component> components)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Component c in components) if (c is MonoBehaviour s) scripts.Add(s);
			return scripts;
		}
		static bool Running(MonoBehaviour s) { return s && s.awoken && s.enabled && s.gameObject.activeInHierarchy; }
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour s in Scripts()) if (Running(s) && s.started) Send(s, message);
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>Calls a script's message method by name, public or private, as the engine does; an error is printed and play goes on.</summary>
		internal static void Send(MonoBehaviour s, string message, params object[] args)
		{
			var key = (s.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo m))
				messages[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(s, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Out.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loaded); } }
		public static int loadedLevel { get { return Engine.loaded; } }
		public static void LoadLevel(int index) { Engine.LoadAtEndOfFrame(index); }
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}
		public static void OpenURL(string url) { Engine.Out.WriteLine("Open " + url); }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1 / 60f;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.Touches; } }
		public static int touchCount { get { return touches.Length; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>Kept in memory for the run, or in a file when the host names one.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file the values are read from at first use and written to by Save(); with none they stay in memory.</summary>
		public static string FilePath;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (FilePath != null && File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.LastIndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? Values[key] : 0; }
		public static void SetInt(string key, int value) { if (key != null) Values[key] = value; }

		public static void Save()
		{
			if (FilePath == null) return;
			List<string> lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
	}
}
