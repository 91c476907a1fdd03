/*
 * Clears firefly selection on the parent's MeshSelectorController when an "Enter" action arrives,
 * or when a "Target" notification names an object outside its fireflyObjects list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BorderBoxLogicListener : LogicListener
{
	/// <summary>
	/// Looked up on every access, so this object must stay a child of an object carrying
	/// MeshSelectorController.
	/// </summary>
	private MeshSelectorController ParentSelector
	{
		get { return transform.parent.gameObject.GetComponent<MeshSelectorController> (); }
	}

	public override void LogicEventHandler (Dictionary<string, object> logicEvent)
	{
		if (logicEvent.ContainsKey ("Type"))
		{
			string type = (string)logicEvent ["Type"];
			
			switch (type)
			{
			case "Action":
				HandleAction (logicEvent);
				break;
			case "Notification":
				HandleNotification (logicEvent);
				break;
			}
		}
	}

	private void HandleAction (Dictionary<string, object> logicEvent)
	{
		string action = (string)logicEvent ["Action"];

		if (action == "Enter")
			ParentSelector.stopSelectingAllFireflies ();
	}

	private void HandleNotification (Dictionary<string, object> logicEvent)
	{
		string notification = (string)logicEvent ["Notification"];

		switch (notification)
		{
		case "Target":
			GameObject target = (GameObject)logicEvent ["Target"];
			bool notAFirefly = true;
			List<GameObject> fireflies = ParentSelector.fireflyObjects;

			// The scan does not stop at a match; the selection survives only if some entry equals
			// the target.
			for (int index = 0; index < fireflies.Count; index++)
			{
				if (fireflies [index] == target)
					notAFirefly = false;
			}

			if (notAFirefly)
				ParentSelector.stopSelectingAllFireflies ();
			break;
		}
	}
}
