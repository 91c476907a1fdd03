using System.Collections.Generic;
using UnityEngine;

// On the head camera: tells what the gaze falls on whenever that changes.
public class GazeLogicListener : LogicListener {
	private GameObject target;

	void Update () {
		RaycastHit hit;
		GameObject seen = Physics.Raycast(transform.position, transform.forward, out hit) ? hit.collider.gameObject : null;
		if (seen != target) {
			target = seen;
			Dictionary<string, object> info = new Dictionary<string, object>();
			info["Type"] = "Notification";
			info["Notification"] = "Target";
			info["Target"] = seen;
			RaiseLogicEvent(info);
		}
	}

	public override void LogicEventHandler (Dictionary<string, object> info) {
	}
}
