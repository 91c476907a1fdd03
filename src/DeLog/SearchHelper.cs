/*
 * Finds a component by object name, either anywhere in the scene or among a parent's descendants,
 * and gives null instead of failing when nothing matches.
 */
using UnityEngine;

namespace DeLog {
	public static class SearchHelper {
		public static T SafeSearchComponent<T> (string name) where T : Component {
			GameObject found = GameObject.Find(name);
			return found == null ? null : found.GetComponent<T>();
		}

		// Depth-first among the descendants of parent.
		public static T SafeSearchComponent<T> (string name, GameObject parent) where T : Component {
			foreach (Transform child in parent.transform) {
				// A child with the right name but no T does not end the search; that child's own
				// descendants are tried next.
				T found = child.name == name ? child.GetComponent<T>() : null;
				if (found == null) {
					found = SafeSearchComponent<T>(name, child.gameObject);
				}
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}
}
