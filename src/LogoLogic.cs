/*
 * Logic for the logo screen. Launch broadcasts an "Enter" action. It then tracks state transitions
 * reported for the entity named "Logo": once that entity has passed "Exit" and later reports
 * "ToStatic", a "Return" notification is raised. A "Ready" notification is answered with a "Start"
 * action, which LogoStage treats as the signal to end.
 */
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;

public class LogoLogic : Logic {
	
	/// <summary>
	/// Set by the logo's "Exit" state and never cleared, so every later "ToStatic" also raises
	/// "Return".
	/// </summary>
	bool readyToEnd = false;
	
	public LogoLogic () {

	}
	
	public override void Launch () {
		base.Launch();
		
		Dictionary<string, object> enterMsg = new Dictionary<string, object>();
		enterMsg["Type"] = "Action";
		enterMsg["Action"] = "Enter";
		
		RaiseLogicEvent(enterMsg);
	}

	protected override void Check () {
		// Don't really want this to be done - desired functionality may depend 
		// on the behavior of the logo
	}
	
	protected override void InLogicEventHandler (Dictionary<string, object> info) {
		base.InLogicEventHandler (info);
		
		// Every event must carry "Type"; one without it throws instead of being ignored.
		if (!info.ContainsKey("Type")) {
			throw new UnityException("Logic Event must specify its type");
		}
		
		string type = (string) info["Type"];
		switch (type) {
		case "Action":
			break;
		case "Notification":
			HandleNotification(info);
			break;
		case "Entity State Transtion Completed":
		case "Entity State Transition Started":
			CheckEntity(info);
			break;
		}
	}
	
	protected void CheckEntity (Dictionary<string, object> info) {
		if (!info.ContainsKey("Entity")) {
			throw new UnityException("Logic StateChange Event must specify its entity");
		}
		
		// If the value is not a GameObject, entity is null and reading its name throws.
		GameObject entity = info["Entity"] as GameObject;
		
		switch(entity.name) {
		case "Logo":
			ProcessLogoLogicEvent(info);
			break;
		}
	}
	
	private void HandleNotification (Dictionary<string, object> info) {
		// Requires a "Notification" key; only "Ready" leads to an outgoing message.
		string notification = (string)info["Notification"];
		
		if (notification == "Ready") {
			Dictionary<string, object> startMsg = new Dictionary<string, object>();
			startMsg["Type"] = "Action";
			startMsg["Action"] = "Start";
			
			RaiseLogicEvent(startMsg);
		}
	}
	
	private void ProcessLogoLogicEvent (Dictionary<string, object> info) {
		
		if (info.ContainsKey("StateName")) {
			string stateName = (string) info["StateName"];
			
			switch (stateName) {
			case "Exit":
				readyToEnd  = true;
				break;
			case "ToStatic":
				// A "ToStatic" that arrives before any "Exit" is ignored.
				if (readyToEnd) {
					Dictionary<string, object> notifyMsg = new Dictionary<string,object>();
					notifyMsg["Type"] = "Notification";
					notifyMsg["Notification"] = "Return";
					RaiseLogicEvent(notifyMsg);
				
				}
				break;
			default:
				break;
			}
		}
	}
	
	
}
