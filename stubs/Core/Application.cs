// Stand-in for the Unity engine: application, time, screen, input, resources, logging and the script attributes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin-data");
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		// The load happens at the end of the frame.
		public static void LoadLevel (string name) {
			World.pendingLevel = name;
		}

		public static void LoadLevel (int index) {
			World.pendingLevel = World.levels.Keys.ElementAtOrDefault(index) ?? "#" + index;
		}
	}

	public static class Time {
		static Stopwatch clock = Stopwatch.StartNew();
		/// <summary>
		/// In this stub every frame has this fixed step, 1/60 second unless the host changes it; in
		/// Unity, deltaTime is the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get; internal set; } = 1 / 60f;
		public static float time { get; internal set; }

		public static float realtimeSinceStartup {
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}

	public static class Screen {
		/// <summary>
		/// In this stub the size is fixed at 1280 by 720 unless the host sets it; Unity gives the
		/// real screen size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public enum KeyCode {
		None = 0,
		Space = 32,
		A = 97
	}

	public class Gyroscope {
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Gyroscope gyro { get; internal set; } = new Gyroscope();
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey (KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		/// <summary>
		/// Only button 0 can report a press in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}
	}

	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			GameObject go;
			return World.prefabs.TryGetValue(path, out go) ? AsT<T>(go) : null;
		}

		public static T[] LoadAll<T> (string folder) where T : Object {
			return World.prefabs.Where(p => p.Key.StartsWith(folder.TrimEnd('/') + "/")).Select(p => AsT<T>(p.Value)).Where(t => t != null).ToArray();
		}

		static T AsT<T> (GameObject go) where T : Object {
			return go as T ?? (typeof(Component).IsAssignableFrom(typeof(T)) ? go.components.OfType<T>().FirstOrDefault() : null);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError (object message) {
			Console.WriteLine("Error: " + message);
		}

		// Editor drawing: nothing to draw here.
		public static void DrawRay (Vector3 start, Vector3 direction, Color color = default(Color)) {
		}
	}

	public static class Gizmos {
		public static Color color { get; set; }

		public static void DrawLine (Vector3 from, Vector3 to) {
		}

		public static void DrawSphere (Vector3 center, float radius) {
		}
	}

	public class UnityException : Exception {
		public UnityException (string message) : base(message) {
		}
	}

	// Serialized in the inspector; nothing here evaluates it.
	public class AnimationCurve {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent (Type type) {
			this.type = type;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}

	public class NotRenamed : Attribute {
	}

	public class NotConverted : Attribute {
	}
}
