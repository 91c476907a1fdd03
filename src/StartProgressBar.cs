/*
 * Runs the start button bar. It fills while the gaze target is its selection collider and plays
 * the filling clip on each matching target notification. When full, it raises a Start action whose
 * Destination is sceneToLoad (Gameplay by default) instead of a Selected notification. The stage
 * and loading logic pass that destination on as the next scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StartProgressBar : ProgressBar {

	// Use this for initialization
	void Start () {

	}

    public string sceneToLoad = "Gameplay";
	
	// Update is called once per frame
	void Update () {
        base.Update();
	}

    public override void LogicEventHandler(Dictionary<string, object> info) {

        string Type = (string)info["Type"];

        switch (Type) {
            case "Notification":
                string Notification = (string)info[Type];
                switch (Notification) {
                    case "Target":
                        GameObject target = (GameObject)info["Target"];
                        // Requires a target that has a parent and is exactly this bar's collider.
                        // Any other or null target stops filling and lets the bar drain.
                        isSelecting = (target != null
                            && target.transform.parent != null
                            && target == selectionCollider);
                        if (isSelecting && audio != null) {
                            audio.PlayOneShot (filling);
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

    protected override void Selected() {
        isSelected = true;

        selectedParticleEffect.SetActive(true);
        selectingParticleEffect.SetActive(false);

        //Dispatch event
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Action";
        logicEvent["Action"] = "Start";
        logicEvent["Destination"] = sceneToLoad;

        AsyncRaiseLogicEvent(logicEvent);
    }
}
