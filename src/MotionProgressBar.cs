/*
 * Runs a progress bar driven by head pitch rather than by gaze targets. It fills while the view
 * tilts toward the charging direction and is not within 10 degrees of level. When full, it raises
 * a Selected notification whose Choice is its message string, which game-play logic passes to the
 * game manager to load.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MotionProgressBar : ProgressBar {

    public string message;
	public bool LookUpToCharge = true;

	private float tolerance = 10;

	protected override void Update () {
        isSelecting = LookingUp && !LookingCenter;
	    base.Update();
	}

	private float xRotation{
		get{
			return transform.rotation.eulerAngles.x;
		}
	}

	private bool LookingUp{
		get{
			float distanceFrom270 = Mathf.Abs(270 - xRotation);
			float distanceFrom90  = Mathf.Abs(90 - xRotation);
			// With LookUpToCharge off, the test is reversed so that tilting toward 90 charges
			// instead. Example: x = 300 is 30 from 270 and 210 from 90, so it counts as looking
			// up.
			return (LookUpToCharge) ? distanceFrom270 < distanceFrom90 : distanceFrom270 > distanceFrom90;
		}
	}

	private bool LookingCenter{
		get{
			float distanceFrom360 = Mathf.Abs(360 - xRotation);
			// Euler x stays within 0 to 360, so the value is already its distance from 0.
			float distanceFrom0   = (xRotation);
			return (distanceFrom360 < tolerance || distanceFrom0 < tolerance);
		}
	}

	public override void LogicEventHandler(Dictionary<string,object> info){

	}

    protected override void Selected() {
        isSelected = true;

        if(!selectedParticleEffect.GetComponent<ParticlePlayground.PlaygroundParticlesC>().emit)
        {
            selectedParticleEffect.GetComponent<ParticlePlayground.PlaygroundParticlesC>().Emit(true);
        }        
        selectingParticleEffect.GetComponent<ParticlePlayground.PlaygroundParticlesC>().Emit(false);

        //Dispatch event
        Dictionary<string, object> logicEvent = new Dictionary<string, object>();
        logicEvent["Type"] = "Notification";
        logicEvent["Notification"] = "Selected";
        logicEvent["Choice"] = message;
        AsyncRaiseLogicEvent(logicEvent);
    }

}
