// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static CultureInfo inv = CultureInfo.InvariantCulture;
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		// Loaded lazily, again when persistentDataPath changed. Lines: key, i|f, value
		static Dictionary<string, object> Prefs {
			get {
				string dir = Application.persistentDataPath;
				string file = Path.Combine(dir, "PlayerPrefs.txt");
				if (prefs == null || loadedFrom != dir) {
					prefs = new Dictionary<string, object>();
					loadedFrom = dir;
					foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
						string[] p = line.Split('\t');
						if (p.Length == 3) {
							prefs[p[0]] = p[1] == "f" ? (object)float.Parse(p[2], inv) : int.Parse(p[2], inv);
						}
					}
				}
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			object v;
			return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		static void Set (string key, object value) {
			Prefs[key] = value;
			// Each set writes the file at once here, whereas Unity keeps changes in memory until
			// Save is called or the application quits.
			Save();
		}

		public static void SetInt (string key, int value) {
			Set(key, value);
		}

		public static void SetFloat (string key, float value) {
			Set(key, value);
		}

		public static bool HasKey (string key) {
			return Prefs.ContainsKey(key);
		}

		public static void DeleteKey (string key) {
			if (Prefs.Remove(key)) {
				Save();
			}
		}

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Prefs) {
				lines.Add(string.Format(inv, "{0}\t{1}\t{2}", p.Key, p.Value is float ? "f" : "i", p.Value));
			}
			Directory.CreateDirectory(loadedFrom);
			File.WriteAllLines(Path.Combine(loadedFrom, "PlayerPrefs.txt"), lines);
		}
	}
}
