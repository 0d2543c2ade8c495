// Stand-in for the Unity engine's host: the frame loop, scenes, Time, Input, Application, Debug and
// PlayerPrefs. Host holds the few additions a program uses to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		/// <summary>
		/// Every frame advances time by exactly 0.02 × timeScale, unlike Unity's measured frame
		/// times. FixedUpdate and physics run at most once a frame: at timeScale 1 every frame gets
		/// one, at 0.5 every second frame (0.01 + 0.01 reaches 0.02), and at 0 none.
		/// </summary>
		public const float frameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static bool loading;
		static string levelToLoad;
		static float fixedTime;
		static int frameCount;
		public static bool quitRequested;

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public bool stopped; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A prefab: a template outside the scene, for Instantiate.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { template = true };

		/// <summary>Sets a field as the scene loader does, private [SerializeField] ones too.</summary>
		public static void SetField(Object target, string field, object value) {
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>The scene's objects, active or not, in the order they were made.</summary>
		public static List<GameObject> SceneObjects() => objects.Where(o => o.inScene).ToList();
		internal static IEnumerable<GameObject> Live() => SceneObjects().Where(o => o.activeInHierarchy).ToList();

		static bool Running(MonoBehaviour b) => b.enabled && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		static void Each(string message) {
			foreach (MonoBehaviour b in Live().SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList())
				if (Running(b) && (message != "Start" || !b.started)) {
					if (message == "Start") b.started = true;
					Send(b, message);
				}
		}

		internal static void Wake(GameObject go) {
			if (loading || !go.inScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.Components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		/// <summary>Calls a message by name on a script, private ones too; a fault is logged, as the engine does.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, args); } catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void SendToObject(GameObject go, string message, object arg) {
			foreach (MonoBehaviour b in go.Components.OfType<MonoBehaviour>().ToList()) if (go.inScene) Send(b, message, arg);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body, frame = frameCount };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more = false;
			try { more = !r.stopped && r.body.MoveNext(); } catch (Exception e) { Debug.LogError(e); }
			if (!more) routines.Remove(r);
		}

		/// <summary>Unloads the scene (objects kept by DontDestroyOnLoad stay), builds the named one, wakes it.</summary>
		public static void Load(string name) {
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.kept).ToList()) Remove(go);
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject go in objects.Where(o => o.transform.parent is null).ToList()) Wake(go);
		}

		static void Remove(GameObject go) {
			if (go.destroyed) return;
			// Only OnDisable is sent when an object is removed. Unity would also send OnDestroy,
			// which this stub never calls.
			if (go.inScene && go.activeInHierarchy)
				foreach (MonoBehaviour b in go.Components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList()) Send(b, "OnDisable");
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
			go.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

		/// <summary>One frame, in the engine's order.</summary>
		public static void Frame() {
			frameCount++;
			Input.NextFrame();
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each("Start");
			fixedTime += Time.deltaTime;
			if (fixedTime >= frameTime - 1e-6f) {
				fixedTime -= frameTime;
				Each("FixedUpdate");
				Physics2D.Step(frameTime);
			}
			Each("Update");
			// Coroutines resume once per frame after Update, whatever value they yielded, and a
			// routine started this frame waits until the next. Unity would hold a routine that
			// yields a wait object until that wait ends.
			foreach (Routine r in routines.Where(r => r.frame < frameCount).ToList()) {
				GameObject go = r.owner.gameObject;
				if (go.destroyed || !go.activeInHierarchy) routines.Remove(r);
				else Step(r);
			}
			foreach (var call in invokes.Where(c => c.due <= Time.time).ToList()) {
				invokes.Remove(call);
				if (!call.owner.IsDestroyed) Send(call.owner, call.method);
			}
			Each("OnGUI");
			foreach (Object o in destroyQueue.ToList()) {
				if (o is GameObject go) Remove(go);
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		internal static void RequestLoad(string name) { levelToLoad = name; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This is just deltaTime, always 0.02 × timeScale, with none of the smoothing Unity
		/// applies.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; internal set; }
	}

	public static class Input {
		static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

		/// <summary>The player presses a button; GetButtonDown sees it in the next frame.</summary>
		public static void Press(string button) { pressed.Add(button); }
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		internal static void NextFrame() { down = pressed; pressed = new HashSet<string>(); }
	}

	public static class Application {
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>Kept in a file beside the program, as the game keeps them between launches.</summary>
	public static class PlayerPrefs {
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
						prefs[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
				return prefs;
			}
		}

		static void Set(string key, object value) {
			Prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T missing) => Prefs.TryGetValue(key, out object v) && v is T t ? t : missing;

		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { Prefs.Clear(); File.Delete(path); }
	}
}
