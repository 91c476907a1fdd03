using UnityEngine;
using System.Collections.Generic;

public class LoadingStage : Stage {
    public LoadingStage () : base (new Dictionary<string, object> ()) {
        //Nothing so far
    }

    Dictionary<string, object> terminationInfo;

    protected override Dictionary<string, object> TerminationInfo {
        get {
            return terminationInfo;    
        }
    }

    protected override void LogicEventHandler (Dictionary<string, object> info) {
        string action = (string)info["Type"];
        
        switch (action) {
        case "Action":
            string actionValue = (string)info[action];
                switch (actionValue) {
                    case "Start":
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
