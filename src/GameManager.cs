/*
 * Holds the state that scripts share across levels through the static instance. Load starts a move
 * to another level by sending the active Logic an Action Start event for the Loading stage,
 * carrying the destination.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public GameObject player;
	public int startPosition;
	public GameObject DiveCamera;
	public string selectedLamper = "";
	public bool isAlive = true;
	public bool caughtInWeb;
	public Vector3 TunnelDirection = Vector3.forward;
	public int distance;
	public GameObject QuitMessageHolder;

	void Awake () {
		// The first one wins and is kept across levels.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	public void Load (string destination) {
		Dictionary<string, object> info = new Dictionary<string, object>();
		info["Type"] = "Action";
		info["Action"] = "Start";
		info["Stage"] = "Loading";
		info["Destination"] = destination;
		// Needs an active Logic in the scene.
		FindObjectOfType<Logic>().InLogicEvent(info);
	}
}
