/*
 * Ends game play when a Start action arrives. It stores the requested loading scene and
 * destination, loads the character and camera prefabs named after the current player, and
 * terminates. Its termination info passes these on, along with the Player-tagged object's name and
 * the MainCameraWrapper's current rotation, so the next game-play logic can restore the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayStage : Stage {

    Quaternion startRotation;
    string loadingScene;
    string destination;
    GameObject character;
    GameObject camera;

    public GamePlayStage () : base (new Dictionary<string, object> ()) {
        //Nothing so far
    }

    /// <summary>
    /// Rebuilt on each read, so the tagged lookups reflect the scene at that moment. A missing
    /// Player or MainCameraWrapper tag makes these lines throw.
    /// </summary>
    protected override Dictionary<string, object> TerminationInfo {
        get {
            Dictionary<string, object> terminationInfo = new Dictionary<string, object>();
            terminationInfo["Selected"] = GameObject.FindGameObjectWithTag("Player").name;
            terminationInfo["Next"] = loadingScene;
            terminationInfo["Destination"] = destination;
            terminationInfo["Character"] = character;
            terminationInfo["Camera"] = camera;
            terminationInfo["StartRotation"] = GameObject.FindGameObjectWithTag("MainCameraWrapper").transform.rotation;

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
                        loadingScene = (string)info["Stage"];
                        destination = (string)info["Destination"];
                        // Sets character and camera before terminating, since TerminationInfo
                        // hands them on.
                        GetCharacterAndCamera();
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

    /// <summary>
    /// Loads the character and camera prefabs of the current player.
    /// </summary>
    private void GetCharacterAndCamera()
    {
        // Example: a player named LamperOriginal loads Prefabs/Lampers/LamperOriginal and
        // Prefabs/Cameras/LamperOriginalCamera. A missing resource leaves the field null.
        character = Resources.Load<GameObject>("Prefabs/Lampers/" + GameManager.instance.player.name);
        camera = Resources.Load<GameObject>("Prefabs/Cameras/" + GameManager.instance.player.name + "Camera");
    }
}
