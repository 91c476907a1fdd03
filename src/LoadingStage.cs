/*
 * Waits for a Start action, takes the dictionary carried under Info as its termination info, and
 * terminates.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingStage : Stage {
    public LoadingStage () : base (new Dictionary<string, object> ()) {
        //Nothing so far
    }

    /// <summary>
    /// Null until a Start action arrives, so reading TerminationInfo earlier yields null.
    /// </summary>
    Dictionary<string, object> terminationInfo;

    protected override Dictionary<string, object> TerminationInfo {
        get {
            return terminationInfo;    
        }
    }

    protected override void LogicEventHandler (Dictionary<string, object> info) {
        string type = (string)info["Type"];
        
        switch (type) {
        case "Action":
            string action = (string)info[type];
                switch (action) {
                    case "Start":
                        // A missing Info key or a value of another type throws here.
                        terminationInfo = (Dictionary<string, object>)info["Info"];
                        Terminated ();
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
