using System.Collections.Generic;
using UnityEngine;

public abstract class LogicListener : MonoBehaviour {
	public abstract void LogicEventHandler (Dictionary<string, object> info);

	// The Logic is looked up on each raise: listeners may outlive a level.
	protected void RaiseLogicEvent (Dictionary<string, object> info) {
		FindObjectOfType<Logic>().InLogicEvent(info);
	}

	protected void AsyncRaiseLogicEvent (Dictionary<string, object> info) {
		FindObjectOfType<Logic>().AsyncInLogicEvent(info);
	}
}
