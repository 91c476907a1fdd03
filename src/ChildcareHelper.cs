/*
 * Extension methods on a GameObject's children: list the direct children, take the first one,
 * search depth-first by tag, activate or deactivate the direct children, or destroy them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ChildcareHelper {
	public static List<GameObject> ReturnFirstLevelOfChildren (this GameObject go) {
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in go.transform) {
			children.Add(child.gameObject);
		}
		return children;
	}

	public static GameObject ReturnFirstChild (this GameObject go) {
		// Null when there are no children.
		return go.transform.childCount > 0 ? go.transform.GetChild(0).gameObject : null;
	}

	// Depth-first.
	public static GameObject ReturnFirstTaggedChildren (this GameObject go, string tag) {
		foreach (Transform child in go.transform) {
			if (child.tag == tag) {
				return child.gameObject;
			}
			GameObject found = ReturnFirstTaggedChildren(child.gameObject, tag);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static void SleepFirstLevelOfChildren (this GameObject go, bool sleep) {
		foreach (Transform child in go.transform) {
			child.gameObject.SetActive(!sleep);
		}
	}

	public static void DestroyChildren (this GameObject go, string tag) {
		foreach (Transform child in go.transform) {
			// Children carrying the tag are kept; every other direct child is destroyed.
			if (child.tag != tag) {
				Object.Destroy(child.gameObject);
			}
		}
	}
}
