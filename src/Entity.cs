/*
 * Watches the animator's base layer. Each time the state changes into one of StateNames, it sends
 * the Logic an Entity State Transition Started event. An Action event with Action Enter calls
 * Enter, which is empty unless a subclass fills it in.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity : LogicListener {
	public string[] StateNames;

	protected Animator state;

	private int lastStateHash;

	void Awake () {
		state = GetComponent<Animator>();
	}

	public virtual void Enter () {
	}

	void Update () {
		AnimatorStateInfo current = state.GetCurrentAnimatorStateInfo(0);
		// Comparing the name hash means each entry into a state raises only one event;
		// lastStateHash starts at 0.
		if (current.nameHash == lastStateHash) {
			return;
		}
		lastStateHash = current.nameHash;

		foreach (string name in StateNames) {
			if (current.IsName(name)) {
				Dictionary<string, object> info = new Dictionary<string, object>();
				info["Type"] = "Entity State Transition Started";
				info["Entity"] = gameObject;
				info["StateName"] = name;
				RaiseLogicEvent(info);
				break;
			}
		}
	}

	public override void LogicEventHandler (Dictionary<string, object> info) {
		if (info.ContainsKey("Type") && (string) info["Type"] == "Action" && (string) info["Action"] == "Enter") {
			Enter();
		}
	}
}
