/*
 * On a "Selected" notification, loads the camera prefab whose Resources path is built from the
 * selected object's name and stores it in CurrentlySelectedCameraPrefab; other events are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraSelectEventListener :LogicListener
{
	public GameObject CurrentlySelectedCameraPrefab;
	public override void LogicEventHandler (Dictionary<string, object> logicEvent)
	{
		if (logicEvent.ContainsKey ("Type"))
		{
			string type = (string)logicEvent ["Type"];
			
			switch (type)
			{
			case "Notification":
				HandleNotification (logicEvent);
				break;
			}
		}
	}
	
	private void HandleNotification (Dictionary<string, object> logicEvent)
	{
		string notification = (string)logicEvent ["Notification"];
		
		switch (notification)
		{
		case "Selected":
			HandleSelect (logicEvent);
			break;
		}
	}
	
	private void HandleSelect (Dictionary<string, object> logicEvent)
	{
		GameObject selectedObject = (GameObject)logicEvent ["Selected"];
		// An object named Orbit loads "Prefabs/Cameras/OrbitCamera"; a missing prefab leaves the
		// field null.
		CurrentlySelectedCameraPrefab = Resources.Load<GameObject>("Prefabs/Cameras/"+selectedObject.name+"Camera");

	}

}
