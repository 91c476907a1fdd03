/*
 * Builds the game-play scene from the termination info handed over by the previous stage. It
 * spawns the character prefab at (0, 0, 3) and the camera wrapper prefab with the carried start
 * rotation. It points the camera at the player and gives the camera to the player's Baselamper.
 * The player and camera are recorded on the game manager, along with the spawn z as the start
 * position. Launch raises an Enter action, and a Selected notification with a Choice string makes
 * the game manager load that value.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayLogic : Logic {

    public GamePlayLogic() : base () {
        
    }

    public override void Initiate(Dictionary<string, object> terminationInfo) {

        base.Initiate(terminationInfo);

        //Spawn Character
        GameObject player = (GameObject)terminationInfo["Character"];
        GameObject camera = (GameObject)terminationInfo["Camera"];

        GameObject spawnedPlayer = (GameObject)GameObject.Instantiate(player, new Vector3(0,0,3), Quaternion.identity);
        // Keeps the prefab's name on the copy. GamePlayStage loads prefabs by the player's name,
        // which a "(Clone)" suffix would break.
        spawnedPlayer.name = player.name;

        GameManager.instance.player = spawnedPlayer;
        // Truncated to int, so the spawn z of 3 gives a start position of 3.
        GameManager.instance.startPosition = (int) spawnedPlayer.transform.position.z;

        //Spawn Camera with its start rotation
        Quaternion startRotation = (Quaternion)terminationInfo["StartRotation"];
        GameObject CameraWrapper = GameObject.Instantiate(camera, Vector3.zero, startRotation) as GameObject;
        // The spawned prefab is only a wrapper; the camera used is its first child.
        GameObject spawnedCamera = CameraWrapper.ReturnFirstChild();

        GameManager.instance.DiveCamera = spawnedCamera;
        spawnedCamera.GetComponentInChildren<ICamera>().Target = GameManager.instance.player;

        //Pair the camera with the avatar
        spawnedPlayer.GetComponent<Baselamper>().CameraHolder = spawnedCamera;
    }

    protected override void Check () {

    }

    protected override void InLogicEventHandler(Dictionary<string, object> info) {
        base.InLogicEventHandler(info);

        string Type = (string)info["Type"];

        switch (Type) {
            case "Notification":
                string Notification = (string)info["Notification"];
                switch (Notification) {
                    case "Selected":
                        // Selected notifications without a Choice key, such as those carrying a
                        // game object, are ignored here.
                        if(info.ContainsKey("Choice")){
                            string valueSelected = (string)info["Choice"];
                            GameManager.instance.Load(valueSelected);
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

    public override void Launch () {
        base.Launch();
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Action";
        logicEvent["Action"] = "Enter";
        RaiseLogicEvent(logicEvent);
    }
}
