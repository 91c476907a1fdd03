/*
 * Abstract base for a game stage. Initiate subscribes the stage to its Logic's events, hands the
 * incoming termination info to that Logic and launches it. Subclasses react in LogicEventHandler
 * and call Terminated, which raises StageTerminateEvent with their TerminationInfo. Every logic
 * event is also passed to LogAnalytic.
 */
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;

public abstract class Stage : MonoBehaviour {
	protected Dictionary<string, object> info;

	public Stage (Dictionary<string, object> info) {
		this.info = info;
	}
	
	public delegate void StageTerminationHandler (Dictionary<string, object> info);
	public event StageTerminationHandler StageTerminateEvent;
	
	protected Logic Logic {
		get {
			// Searched on every access rather than cached.
			return SearchHelper.SafeSearchComponent<Logic>("Logic", this.gameObject);
		}
	}
	
	protected abstract Dictionary<string, object> TerminationInfo { get; }
	
	public virtual void Initiate (Dictionary<string, object> terminationInfo) {
		// Handlers are attached before Launch, which in LogoLogic and MainMenuLogic raises an
		// "Enter" action; calling Initiate again would attach them a second time.
		this.Logic.LogicEvent += this.LogicEventHandler; // nuisance routine to bounce the event
		this.Logic.LogicEvent += this.LogAnalytic; // allow analysis to be done
		
		this.Logic.Initiate(terminationInfo);
		this.Logic.Launch();
	}
	
	protected abstract void LogicEventHandler (Dictionary<string, object> info);

	public virtual void Terminated () {
		// With no subscribers, termination raises nothing.
		if (StageTerminateEvent != null) {
			StageTerminateEvent(this.TerminationInfo);
		}
	}

	public virtual void LogAnalytic (Dictionary<string, object> info) {
		AnalysisEvent msg = new AnalysisEvent(Application.loadedLevelName);
		
		if (info.ContainsKey("Type")) {
			string type = (string) info["Type"];
			// Only these two types are reported, layered as type then subtype, e.g. "Notification"
			// then "Ready", under the loaded level's name.
			if (type == "Notification" || type == "Action") {
				msg.AddLayer(type);
				msg.AddLayer((string) info[type]);
				AnalysisManager.ReportDesign(msg);
			}
		}
		
	}
}
