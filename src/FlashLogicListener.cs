/*
 * Fades its own game object in response to logic events. An "Enter" action fades it once. A
 * "Defeat" notification runs one fade and chains a second in its callback. A "Return" notification
 * runs a fade whose callback raises a "Ready" notification. Messages are dictionaries whose "Type"
 * value is also the key holding the subtype.
 */
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;
public class FlashLogicListener : LogicListener {
	
	/// <summary>
	/// Makes only the first "Enter" action trigger a fade; later ones are ignored.
	/// </summary>
	private bool entered = false;
	
    public float FadeInSpeed = 3;
    public float FadeOutSpeed = 3;

    public override void LogicEventHandler(Dictionary<string, object> info) {
        if (info.ContainsKey("Type")) {
            string type = (string)info["Type"];
            switch (type) {
            case "Notification":
                // The subtype sits under the key named by the type, e.g. info["Notification"]; a
                // missing key throws KeyNotFoundException.
                string notificationType = (string)info[type];
                switch (notificationType) {
                case "Defeat":
                    HandleDefeat();
                    break;
                case "Return":
                    HandleReady();
                    break;
                default:
                    break;
                }
                break;
			case "Action":
				string actionType = (string) info[type];
				switch (actionType) {
				case "Enter":
					HandleEnter();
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

	private void HandleEnter () {
		if (!entered) {
			this.FadeIn();
			entered = true;
		}
	}

    private void HandleExit() {
        this.FadeIn(delegate() {
            Dictionary<string, object> notifyMessage = new Dictionary<string, object>();
            notifyMessage["Type"] = "Notification";
            notifyMessage["Notification"] = "Ready";
            RaiseLogicEvent(notifyMessage);
        });

    }

    private void HandleDefeat() {
        // Only this first fade passes false for destroyTweenAlpha; the chained FadeIn in the
        // callback uses the default true.
        this.FadeOut(delegate() {
            this.FadeIn();
        }, false);

    }

    private void HandleReady() {
        // "Ready" is raised from the fade callback rather than right away.
        this.FadeOut(delegate() {
            Dictionary<string, object> notifyMessage = new Dictionary<string, object>();
            notifyMessage["Type"] = "Notification";
            notifyMessage["Notification"] = "Ready";
            RaiseLogicEvent(notifyMessage);
        });

    }
	
	/// <summary>
	/// Both wrappers pass this object and the matching speed field to FadeHelper, forwarding the
	/// callback and destroyTweenAlpha unchanged.
	/// </summary>
	private void FadeIn (FadeHelper.FadeHelperCallback cb = null, bool destroyTweenAlpha = true) {
		FadeHelper.FadeOut(this.gameObject, this.FadeInSpeed, cb, destroyTweenAlpha);
	}
	
	private void FadeOut (FadeHelper.FadeHelperCallback cb = null, bool destroyTweenAlpha = true) {
		FadeHelper.FadeIn(this.gameObject, this.FadeOutSpeed, cb, destroyTweenAlpha);
	}
}
