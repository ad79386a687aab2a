// Stand-in for the Unity player's loop (Host, not a Unity type) and for Time, Input and
// Application: scenes by name in build order, frames of 0.02 s in Unity's order, focus and quit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time, repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		static bool building;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool quit;

		/// <summary>
		/// Scenes are numbered in the order they are added, as in the build settings.
		/// </summary>
		public static void AddScene(string name, Action build) {
			if(!scenes.ContainsKey(name)) {
				sceneNames.Add(name);
			}
			scenes[name] = build;
		}

		/// <summary>
		/// One frame of 0.02 s real time; true when it ended by loading a scene.
		/// </summary>
		public static bool Frame() {
			// Each frame is exactly fixedDeltaTime of real time, scaled by timeScale; Unity
			// measures how long the frame really took.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach(MonoBehaviour behaviour in Running()) {
				if(!behaviour.started && Runs(behaviour)) {
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			// One FixedUpdate and physics step run per frame while time runs; Unity runs as many
			// fixed steps as elapsed time calls for, zero or several.
			if(Time.timeScale > 0) {
				float deltaTime = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Call("FixedUpdate");
				Physics.Step();
				Time.deltaTime = deltaTime;
			}
			Call("Update");
			foreach(Invocation invocation in invokes.Where(invocation => invocation.time <= Time.time).OrderBy(invocation => invocation.time).ToList()) {
				if(invocation.repeatRate > 0) {
					invocation.time += invocation.repeatRate;
				} else {
					invokes.Remove(invocation);
				}
				if(invocation.target) {
					invocation.target.Send(invocation.method);
				}
			}
			invokes.RemoveAll(invocation => !invocation.target);
			foreach(var destroy in destroys.Where(destroy => destroy.Value <= Time.time).ToList()) {
				destroys.Remove(destroy);
				DestroyNow(destroy.Key);
			}
			Input.EndFrame();
			if(pendingLevel == null) {
				return false;
			}
			Load(pendingLevel);
			return true;
		}

		public static void Run(float seconds) {
			float frames = Mathf.Round(seconds / Time.fixedDeltaTime);
			for(int i = 0; i < frames && !quit; i++) {
				Frame();
			}
		}

		public static void Focus(bool focus) {
			foreach(MonoBehaviour behaviour in Running()) {
				behaviour.Send("OnApplicationFocus", focus);
			}
		}

		/// <summary>
		/// Clears the world, clocks, input and platform, for a new start.
		/// </summary>
		public static void Reset() {
			foreach(GameObject root in objects.Where(go => go.transform.parent == null).ToList()) {
				DestroyNow(root);
			}
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Reset();
			Application.platform = RuntimePlatform.Android;
		}

		/// <summary>
		/// Destroys all but what DontDestroyOnLoad keeps, builds the scene, then wakes it.
		/// </summary>
		static void Load(string name) {
			pendingLevel = null;
			foreach(GameObject root in objects.Where(go => go.transform.parent == null && !go.dontDestroy).ToList()) {
				DestroyNow(root);
			}
			int first = objects.Count;
			loadedLevel = sceneNames.IndexOf(name);
			loadedLevelName = name;
			building = true;
			scenes[name]();
			building = false;
			foreach(GameObject root in objects.Skip(first).Where(go => go.transform.parent == null && go.activeInHierarchy).ToList()) {
				Activate(root, true);
			}
		}

		static List<MonoBehaviour> Running() {
			return Object.FindObjectsOfType<MonoBehaviour>().ToList();
		}

		static bool Runs(MonoBehaviour behaviour) {
			return behaviour && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Call(string method) {
			foreach(MonoBehaviour behaviour in Running()) {
				if(behaviour.started && Runs(behaviour)) {
					behaviour.Send(method);
				}
			}
		}

		internal static void Wake(MonoBehaviour behaviour) {
			if(building) {
				return;
			}
			if(!behaviour.awoken) {
				behaviour.awoken = true;
				behaviour.Send("Awake");
			}
			if(behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
				behaviour.Send("OnEnable");
			}
		}

		/// <summary>
		/// Wakes the scripts of a subtree that has become active, or disables those of one that
		/// has gone inactive.
		/// </summary>
		internal static void Activate(GameObject go, bool active) {
			foreach(GameObject child in go.Subtree(true).ToList()) {
				foreach(MonoBehaviour behaviour in child.components.OfType<MonoBehaviour>().ToList()) {
					if(active) {
						Wake(behaviour);
					} else if(behaviour.awoken && behaviour.enabled) {
						behaviour.Send("OnDisable");
					}
				}
			}
		}

		static void DestroyNow(Object obj) {
			if(!obj) {
				return;
			}
			var component = obj as Component;
			if(component) {
				var behaviour = component as MonoBehaviour;
				if(behaviour && behaviour.awoken) {
					if(behaviour.enabled && component.gameObject.activeInHierarchy) {
						behaviour.Send("OnDisable");
					}
					behaviour.Send("OnDestroy");
				}
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			var go = (GameObject)obj;
			if(go.activeInHierarchy) {
				Activate(go, false);
			}
			List<GameObject> subtree = go.Subtree().ToList();
			foreach(MonoBehaviour behaviour in subtree.SelectMany(child => child.components).OfType<MonoBehaviour>().Where(behaviour => behaviour.awoken).ToList()) {
				behaviour.Send("OnDestroy");
			}
			go.transform.SetParentRaw(null);
			foreach(GameObject child in subtree) {
				objects.Remove(child);
				child.destroyed = true;
				foreach(Component part in child.components) {
					part.destroyed = true;
				}
			}
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only Escape is defined here; Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode {
		Escape = 27
	}

	/// <summary>
	/// A pressed key is down in the next frame and up in the one after; axes and acceleration hold
	/// what the host sets.
	/// </summary>
	public static class Input {
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Settable here; in Unity acceleration is read-only and comes from the device.
		/// </summary>
		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		public static void Press(KeyCode key) {
			down.Add(key);
		}

		internal static void EndFrame() {
			up.Clear();
			up.UnionWith(down);
			down.Clear();
		}

		internal static void Reset() {
			down.Clear();
			up.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
		}
	}

	public enum RuntimePlatform {
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		LinuxEditor
	}

	public static class Application {
		/// <summary>
		/// A writable field here; Unity's platform is a read-only property set by the running
		/// player.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static bool isEditor {
			// Always false here; Unity's is true inside the Editor.
			get { return false; }
		}

		public static int loadedLevel {
			get { return Host.loadedLevel; }
		}

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Host.pendingLevel = name;
		}

		public static void LoadLevel(int index) {
			Host.pendingLevel = Host.sceneNames[index];
		}

		public static void OpenURL(string url) {
			// Only logs the URL; Unity opens it.
			Debug.Log("OpenURL " + url);
		}

		public static void Quit() {
			Host.quit = true;
		}
	}
}
