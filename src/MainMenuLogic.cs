/*
 * Logic for the main menu. Launch raises an "Enter" action, a "Ready" notification is answered
 * with a "Start" action, and a "Logo" entity reaching "Exit" and then "ToStatic" raises a "Return"
 * notification. Initiate also restores a camera rotation carried in the previous stage's
 * termination info under "StartRotation" (MainMenuStage itself sets that key) onto the object
 * tagged "MainCameraWrapper".
 */
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;

public class MainMenuLogic : Logic {
	
	bool readyToEnd = false;
	
	public MainMenuLogic () {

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
	
	/// <summary>
	/// terminationInfo comes from the previous stage and must not be null, since ContainsKey is
	/// called on it.
	/// </summary>
	public override void Initiate (Dictionary<string, object> terminationInfo) {
		base.Initiate (terminationInfo);
		if (terminationInfo.ContainsKey("StartRotation")) {
			// Unboxing cast: a value under "StartRotation" that is not a Quaternion throws
			// InvalidCastException.
			Quaternion newAngle = (Quaternion) terminationInfo["StartRotation"];
			GameObject cameraWrapper = GameObject.FindGameObjectWithTag("MainCameraWrapper");
			
			// With no tagged wrapper in the scene, the rotation is dropped silently.
			if (cameraWrapper != null) {
				cameraWrapper.transform.rotation = newAngle;
			}
		}
	}
	
	protected override void InLogicEventHandler (Dictionary<string, object> info) {
		base.InLogicEventHandler (info);
		
		if (info.ContainsKey("Type")) {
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
		} else {
			// Events without "Type" throw rather than being skipped.
			throw new UnityException("Logic Event must specify its type");
		}
	}
	
	protected void CheckEntity (Dictionary<string, object> info) {
		if (!info.ContainsKey("Entity")) {
			throw new UnityException("Logic StateChange Event must specify its entity");
		}
		
		// A non-GameObject value leaves entity null, and reading its name then throws.
		GameObject entity = info["Entity"] as GameObject;
		
		switch(entity.name) {
		case "Logo":
			ProcessLogoLogicEvent(info);
			break;
		}
	}
	
	private void HandleNotification (Dictionary<string, object> info) {
		string notification = (string)info["Notification"];
		
		switch (notification) {
		// Other notification values are ignored.
		case "Ready":
			Dictionary<string, object> startMsg = new Dictionary<string, object>();
			startMsg["Type"] = "Action";
			startMsg["Action"] = "Start";
			
			RaiseLogicEvent(startMsg);
			break;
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
				// "ToStatic" only raises "Return" after an "Exit" has been seen; the flag is never
				// cleared.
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
