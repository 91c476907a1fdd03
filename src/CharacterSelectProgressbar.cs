/*
 * Runs a progress bar for one character slot on the selection screen. It fills while the gaze
 * target is its own selection collider. When full, it plays an intro clip and raises a Selected
 * notification carrying its own game object. Every bar hears every notification, so a Selected
 * event from another bar resets this one. At start it compares the first Player-tagged child of
 * its parent with the lamper name stored on the game manager. On a match it marks itself
 * pre-selected, which the base class treats as already full.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CharacterSelectProgressbar : ProgressBar {

    public AudioClip characterIntro;

    AudioSource[] aSources;
    AudioSource audio1;
    AudioSource audio2;

    // Use this for initialization
    void Start () {
        GameObject selectedLamper = gameObject.transform.parent.gameObject.ReturnFirstTaggedChildren("Player");

        // Expects at least two AudioSource components on this object. The first plays the fill and
        // selected clips, the second the character intro. With fewer than two, the indexing below
        // throws.
        aSources = GetComponents<AudioSource> ();
        audio1 = aSources [0];
        audio2 = aSources [1]; 

        // With no stored selection, defaultSelected keeps whatever value the inspector gave it.
        if(GameManager.instance.selectedLamper == string.Empty)
        {
            return;
        }

        if (selectedLamper.name == GameManager.instance.selectedLamper)
        {
            defaultSelected = true;
        }
        else
        {
            defaultSelected = false;
        }
    }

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
                        // Fills only when the target has a parent and is this bar's own collider.
                        // A null or different target stops filling, so the bar drains.
                        isSelecting = (target != null
                            && target.transform.parent != null
                            && target == selectionCollider);
                    if (isSelecting && audio != null) {
                        audio1.PlayOneShot (filling);
                    }
                        break;
                    case "Selected":
                        if(info.ContainsKey("Selected"))
                        {
                        GameObject selectedLamper = (GameObject)info ["Selected"];
                        // A Selected event from any other bar clears this bar's fill and state, so
                        // only one character stays selected at a time.
                        if(selectedLamper != gameObject)
                        {
                            ResetProgressBar();
                            return;
                        }

                        if(audio != null)
                        {
                        audio1.PlayOneShot(selected);                            
                        }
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

        audio2.PlayOneShot (characterIntro);

        selectedParticleEffect.SetActive(true);
        selectingParticleEffect.SetActive(false);

        //Dispatch event
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Notification";
        logicEvent["Notification"] = "Selected";
        logicEvent["Selected"] = gameObject;
        AsyncRaiseLogicEvent(logicEvent);
    }

}
