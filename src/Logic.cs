/*
 * Routes the game's events, each a dictionary keyed by string. InLogicEvent handles an event at
 * once, while AsyncInLogicEvent queues it for the next Update. The default handler passes each
 * event to the LogicEvent subscribers and then to every active LogicListener, and subclasses can
 * override it. After Launch, Check runs at the end of each Update.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Logic : MonoBehaviour {
	public delegate void LogicEventHandler (Dictionary<string, object> info);
	public event LogicEventHandler LogicEvent;

	private bool launched = false;
	private List<Dictionary<string, object>> queued = new List<Dictionary<string, object>>();

	public virtual void Initiate (Dictionary<string, object> info) {
	}

	public virtual void Launch () {
		launched = true;
	}

	protected abstract void Check ();

	// Entry points for listeners: at once, or at the start of the next Update.
	public void InLogicEvent (Dictionary<string, object> info) {
		InLogicEventHandler(info);
	}

	public void AsyncInLogicEvent (Dictionary<string, object> info) {
		queued.Add(info);
	}

	protected virtual void InLogicEventHandler (Dictionary<string, object> info) {
		RaiseLogicEvent(info);
	}

	protected void RaiseLogicEvent (Dictionary<string, object> info) {
		if (LogicEvent != null) {
			LogicEvent(info);
		}
		// Listeners are found anew for each event, so the listener that raised an event receives
		// it too.
		foreach (LogicListener listener in FindObjectsOfType<LogicListener>()) {
			listener.LogicEventHandler(info);
		}
	}

	void Update () {
		// Events queued while these are handled wait for the next frame.
		List<Dictionary<string, object>> events = queued;
		queued = new List<Dictionary<string, object>>();
		foreach (Dictionary<string, object> info in events) {
			InLogicEventHandler(info);
		}

		if (launched) {
			Check();
		}
	}
}
