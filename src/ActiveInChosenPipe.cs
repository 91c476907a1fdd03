/*
 * Listens for "PipeEntered" notifications and calls ChildcareHelper.SleepFirstLevelOfChildren on
 * this object, passing true when the entered pipe's tag differs from ChosenPipeTag and false when
 * it matches; other events are ignored.
 */
using DL;
using UnityEngine;
using System.Collections.Generic;

public class ActiveInChosenPipe : LogicListener {

    public string ChosenPipeTag;

    public override void LogicEventHandler(Dictionary<string, object> logicEvent) {
        if(logicEvent.ContainsKey("Type")) {
            string eventType = (string)logicEvent ["Type"];
            if(eventType == "Notification") {
                string notification = (string)logicEvent ["Notification"];
                if(notification == "PipeEntered") {
                    string tag = (string)logicEvent["Pipe"];
                    ChildcareHelper.SleepFirstLevelOfChildren(gameObject, tag != ChosenPipeTag);
                }
            }
        }
    }
}
