/*
 * When initiated, sets Next in the received termination info to its Destination value. It then
 * raises a Start action that passes the whole dictionary on under Info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadingLogic : Logic {
    public LoadingLogic() : base () {
        
    }    

    public override void Initiate (Dictionary<string, object> terminationInfo) {
        
        base.Initiate(terminationInfo);

        // Writes into the received dictionary itself, so the caller's copy also changes.
        terminationInfo["Next"] = (string)terminationInfo["Destination"];

        //Dispatch event
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Action";
        logicEvent["Action"] = "Start";
        logicEvent ["Info"] = terminationInfo;

        RaiseLogicEvent(logicEvent);
    }

    protected override void Check () {
     
    }
}
