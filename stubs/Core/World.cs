// Stand-in for the Unity engine: the one scene, its life cycle, frames and level loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Runs the engine's life cycle for one scene. It keeps the scene objects in a flat list, sends
	/// Awake, OnEnable and OnDisable as active state changes, and in each Frame calls Start,
	/// Update, coroutines, component ticks and LateUpdate in turn. Objects queued for destruction
	/// are removed at the end of the frame, before a pending level is loaded.
	/// </summary>
	internal static class World {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static bool buildingAsset, buildingLevel;
		internal static string pendingLevel;
		internal static int frame;
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// A message is looked up by name from the most derived class up; only the first found is called.
		internal static void Send (Component c, string message, params object[] args) {
			string key = c.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				for (Type t = c.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				messages[key] = method;
			}
			if (method != null) {
				// An exception thrown by a script reaches the caller unwrapped and ends the rest
				// of the frame in this stub, whereas Unity logs an exception from one script's
				// message and goes on calling the others.
				method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		static IEnumerable<GameObject> Tree (GameObject go) {
			yield return go;
			foreach (Transform child in go.transform) {
				foreach (GameObject g in Tree(child.gameObject)) {
					yield return g;
				}
			}
		}

		// Brings the scripts of go's hierarchy in line with its active state: Awake, OnEnable, OnDisable;
		// an audio source with playOnAwake starts its clip the first time it is active.
		internal static void Refresh (GameObject go) {
			if (go == null || go.asset || buildingLevel) {
				return;
			}
			foreach (GameObject g in Tree(go).ToArray()) {
				bool active = g.activeInHierarchy;
				foreach (AudioSource source in g.components.OfType<AudioSource>()) {
					if (active && source.enabled && !source.awoken) {
						source.awoken = true;
						if (source.playOnAwake) {
							source.Play();
						}
					}
				}
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) {
					if (mb.destroyed) {
						continue;
					}
					if (active && !mb.awoken) {
						mb.awoken = true;
						Send(mb, "Awake");
					}
					if (!active) {
						coroutines.RemoveAll(c => c.owner == mb);
					}
					bool live = active && mb.enabled && !mb.destroyed;
					if (live != mb.live) {
						mb.live = live;
						Send(mb, live ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		internal static void Kill (Object obj) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			Component[] parts = go != null ? go.components.Skip(1).ToArray() : new Component[] { (Component)obj };
			if (go != null) {
				foreach (Transform child in go.transform) {
					Kill(child.gameObject);
				}
			}
			foreach (Component c in parts) {
				if (c.live) {
					c.live = false;
					Send(c, "OnDisable");
				}
				if (c.awoken) {
					Send(c, "OnDestroy");
				}
				c.destroyed = true;
				coroutines.RemoveAll(co => co.owner == c);
				c.gameObject.components.Remove(c);
			}
			if (go != null) {
				go.destroyed = go.transform.destroyed = true;
				go.transform.Attach(null);
				objects.Remove(go);
			}
			obj.destroyed = true;
		}

		static MonoBehaviour[] Live () {
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(mb => mb.live).ToArray();
		}

		/// <summary>
		/// No FixedUpdate or OnGUI step runs here, unlike Unity's player loop.
		/// </summary>
		internal static void Frame () {
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Live().Where(mb => !mb.started)) {
				if (mb.live && !mb.started) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Live().Where(mb => mb.started)) {
				if (mb.live) {
					Send(mb, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && coroutines.Contains(c) && c.Ready) {
					c.Advance();
				}
			}
			foreach (Component c in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray()) {
				if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) {
					c.Tick(Time.deltaTime);
				}
			}
			foreach (MonoBehaviour mb in Live().Where(mb => mb.started)) {
				if (mb.live) {
					Send(mb, "LateUpdate");
				}
			}
			foreach (Object obj in toDestroy.ToArray()) {
				Kill(obj);
			}
			toDestroy.Clear();
			Input.down.Clear();
			Input.mouseDown = false;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level, false);
			}
		}

		internal static void Load (string level, bool first) {
			if (!levels.ContainsKey(level)) {
				Debug.LogError("Level '" + level + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) {
				Kill(go);
			}
			Application.loadedLevelName = level;
			Application.loadedLevel = levels.Keys.ToList().IndexOf(level);
			buildingLevel = true;
			try {
				levels[level]();
			} finally {
				buildingLevel = false;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray()) {
				Refresh(go);
			}
			if (!first) {
				foreach (MonoBehaviour mb in Live()) {
					Send(mb, "OnLevelWasLoaded", Application.loadedLevel);
				}
			}
		}
	}
}
