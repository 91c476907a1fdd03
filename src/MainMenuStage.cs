/*
 * Stage for the main menu. A "SelectedCharacter" notification loads lamper and camera prefabs from
 * Resources by the names it carries. A "Start" action stores its "Destination" and ends the stage.
 * TerminationInfo then passes the destination, both prefabs and DiveCameraWrapper's current
 * rotation on to the next stage.
 */
using System;
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;

public class MainMenuStage : Stage {
	
	private String loadingStage;
	private String destination;
	public AnimationCurve no;
	public GameObject DiveCameraWrapper;
	
	private GameObject character;
	private GameObject camera;
	
	public MainMenuStage () : base(new Dictionary<string, object>()) {
	
	}
	

	protected override Dictionary<string, object> TerminationInfo {
		get {
			Dictionary<string, object> info = new Dictionary<string, object>();
			
			info["Next"] = destination;
			info["Character"] = character;
			info["Camera"] = camera;

			// Read when the stage terminates, so the rotation is the one at that moment;
			// DiveCameraWrapper must be assigned.
			info["StartRotation"] = DiveCameraWrapper.transform.rotation;
			
			return info;
		}
	}

	protected override void LogicEventHandler (Dictionary<string, object> info) {
		string type = (string)info["Type"];
		
		switch (type) {
		case "Action":
			string action = (string) info[type];
			switch(action) {
			case "Start":
				// A "Start" without "Destination" throws; destination is set before Terminated so
				// TerminationInfo carries it.
				destination = (String) info["Destination"];
				Terminated();
				break;
			}
			break;
		case "Notification":
			string notification = (string) info[type];
			switch (notification) {
			case "SelectedCharacter":
				if (info.ContainsKey("Character") && info.ContainsKey("Camera")) {
					string characterName = (string) info["Character"];
					string cameraName = (string) info["Camera"];
					
					// Resources.Load returns null when no prefab exists at the path, and that null
					// is passed on unchanged.
					character = Resources.Load<GameObject>("Prefabs/Lampers/" + characterName);
					camera = Resources.Load<GameObject>("Prefabs/Cameras/" + cameraName);

				} else {
					// When either name is missing, only a log entry is made and any earlier
					// selection stays.
					DL.DeLogger.Log("Not getting the required components from the emitted event", "MainMenuStage : Called from: CharacterSelection.cs", false);
				}

				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}
}
