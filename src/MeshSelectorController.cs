/*
 * When a gaze Target notification names one of its fireflies, sets that firefly's selecting
 * animator flag. stopSelectingAllFireflies clears the flag on all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshSelectorController : LogicListener {
	public List<GameObject> fireflyObjects;

	public override void LogicEventHandler (Dictionary<string, object> info) {
		if (info.ContainsKey("Type") && (string) info["Type"] == "Notification" && (string) info["Notification"] == "Target") {
			GameObject target = (GameObject) info["Target"];
			if (target != null && fireflyObjects.Contains(target)) {
				target.GetComponent<Animator>().SetBool("selecting", true);
			}
		}
	}

	public void stopSelectingAllFireflies () {
		foreach (GameObject firefly in fireflyObjects) {
			firefly.GetComponent<Animator>().SetBool("selecting", false);
		}
	}
}
