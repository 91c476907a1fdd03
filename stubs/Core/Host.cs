// Stand-in for the Unity engine: the host's controls (not Unity API), doing the part of the editor, the scene files and the device.
using System;
using System.IO;

namespace UnityEngine {
	public static class Host {
		// Forgets every object, level and prefab, and sets time and input back to their start.
		public static void Reset () {
			foreach (GameObject go in World.objects.ToArray()) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			World.objects.Clear();
			World.toDestroy.Clear();
			World.coroutines.Clear();
			World.levels.Clear();
			World.prefabs.Clear();
			World.pendingLevel = null;
			World.frame = 0;
			Time.time = 0;
			Time.deltaTime = 1 / 60f;
			Screen.width = 1280;
			Screen.height = 720;
			Input.held.Clear();
			Input.down.Clear();
			Input.mouseDown = false;
			Input.gyro = new Gyroscope();
		}

		// A level: the builder makes its objects, as a scene file would.
		public static void Level (string name, Action build) {
			World.levels[name] = build;
		}

		// An object kept out of the scene (its scripts don't run); with a path, Resources.Load finds it there.
		public static GameObject Prefab (string path, Func<GameObject> build) {
			World.buildingAsset = true;
			try {
				GameObject go = build();
				if (path != null) {
					World.prefabs[path] = go;
				}
				return go;
			} finally {
				World.buildingAsset = false;
			}
		}

		public static void Start (string level) {
			World.Load(level, true);
		}

		public static void Frame () {
			World.Frame();
		}

		public static void Run (float seconds) {
			for (float end = Time.time + seconds - Time.deltaTime / 2; Time.time < end; ) {
				World.Frame();
			}
		}

		public static float Step {
			set { Time.deltaTime = value; }
		}

		public static void SetScreen (int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		public static Quaternion Gyro {
			set { Input.gyro.attitude = value; }
		}

		public static void Key (KeyCode key, bool held) {
			if (held && Input.held.Add(key)) {
				Input.down.Add(key);
			} else if (!held) {
				Input.held.Remove(key);
			}
		}

		public static void Click (Vector3 mousePosition) {
			Input.mousePosition = mousePosition;
			Input.mouseDown = true;
		}

		public static string DataPath {
			set {
				Directory.CreateDirectory(value);
				Application.persistentDataPath = value;
			}
		}
	}
}
