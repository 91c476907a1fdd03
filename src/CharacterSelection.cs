/*
 * Tracks which character (lamper) is chosen and shows a copy of it on a display stand. At start it
 * gathers each grandchild whose name contains "Lamper". It picks the one matching the game
 * manager's stored name, or "LamperOriginal" when none is stored, and copies it onto the stand.
 * When a progress bar raises Selected, it finds the lampers beside that bar, triggers their select
 * animation and replaces the stand copy. After both paths it raises a SelectedCharacter
 * notification with the character name and a camera name formed by appending "Camera".
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSelection : LogicListener {

    [HideInInspector]
    public string selectedCharacter;
    [HideInInspector]
    public string selectedCamera;

    public GameObject characterStand;
    public List<GameObject> LamperList;

    // Use this for initialization
    void Start () {
        // Discards any list assigned in the inspector; Init refills it from the hierarchy.
        LamperList = new List<GameObject>();
        Init();
    }

    private void Init(){

        //Collect all Lampers and place them in a List
        var contents = gameObject.ReturnFirstLevelOfChildren();

        for (var i = 0; i < contents.Count; i++ )
        {
            var lampers = contents[i].ReturnFirstLevelOfChildren();
            for(var j = 0; j < lampers.Count; j++ )
            {
                if(lampers[j].name.Contains("Lamper"))
                {
                    LamperList.Add(lampers[j]);
                    lampers[j].GetComponent<Animator>().SetTrigger("stand");
                }                        
            }

        }        
        
        for(var i = 0; i < LamperList.Count; i++)
        {
            // If the stored name matches no lamper, nothing is chosen here. The notification still
            // goes out with whatever the two name fields already hold.
            if(GameManager.instance.selectedLamper != string.Empty)
            {
                if(LamperList[i].name == GameManager.instance.selectedLamper)
                {
                    selectedCharacter = LamperList[i].name;
                    UpdateStand(LamperList[i]);
                    // Example: a lamper named LamperOriginal gives the camera name
                    // LamperOriginalCamera.
                    selectedCamera = selectedCharacter+"Camera";  
                }
            }
            else if(LamperList[i].name == "LamperOriginal")
            {   
                selectedCharacter = LamperList[i].name;
                UpdateStand(LamperList[i]);
                selectedCamera = selectedCharacter+"Camera";  
            }
        }

        EmitCurrentSelectedLamperDetails();
    }

    public override void LogicEventHandler(Dictionary<string, object> info) {

        string Type = (string)info["Type"];

        switch (Type) {
            case "Notification":
                string Notification = (string)info[Type];
                switch (Notification) {
                    case "Selected":
                        if(info.ContainsKey("Selected"))
                        {               
                            GameObject selectedLamper = (GameObject)info["Selected"];

                            // The event carries the progress bar, so the bar's parent is searched
                            // for siblings whose names contain "Lamper". Each match is animated
                            // and copied to the stand, and the last match's name is the one kept.
                            var characters = selectedLamper.transform.parent.gameObject.ReturnFirstLevelOfChildren();
                            
                            for(var i = 0; i < characters.Count; i++)
                            {
                                if(characters[i].name.Contains("Lamper"))
                                {
                                    selectedCharacter = characters[i].name;
                                    characters[i].GetComponent<Animator>().SetTrigger("select");
                                    UpdateStand(characters[i]);
                                    selectedCamera = selectedCharacter+"Camera";
                                }
                            }
                            EmitCurrentSelectedLamperDetails();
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

    /// <summary>
    /// Calls DestroyChildren on the stand with "favorite", then places a copy of the given lamper
    /// at the stand's position and rotation as the stand's child.
    /// </summary>
    private void UpdateStand(GameObject obj){
    
        if(characterStand.transform.childCount >= 0)
        {
            characterStand.DestroyChildren("favorite");
        }

        GameObject selectedLamper = Instantiate(obj, characterStand.transform.position, characterStand.transform.rotation) as GameObject;
        selectedLamper.transform.parent = characterStand.transform;

        // Stores the source object's name, not the copy's, because Instantiate adds "(Clone)" to
        // the copy's name. Start of the progress bars and Init compare against this value.
        GameManager.instance.selectedLamper = obj.name;
    }    

    private void EmitCurrentSelectedLamperDetails(){

        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Notification";
        logicEvent["Notification"] = "SelectedCharacter";
        logicEvent["Character"] = selectedCharacter;
        logicEvent["Camera"] = selectedCamera;
        AsyncRaiseLogicEvent(logicEvent);

    }
}
