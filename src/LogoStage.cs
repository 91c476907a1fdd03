/*
 * Stage for the logo screen. It ends when its logic raises a "Start" action, handing on the next
 * stage name: NextStage normally, or Expired when expire is set and the current time is past a
 * fixed cutoff.
 */
using System;
using System.Collections.Generic;
using DeLog;
using UnityEngine;
using AM;

public class LogoStage : Stage {
	
	public string NextStage = "pony";
	public string Expired = "Expired";
	public bool expire = false;
	
	private string nextStage;

	public bool isExpired {
		get {
			DateTime ts = new DateTime(2015, 1, 23, 0, 0, 0);
			// Compares tick counts of the local current time against the fixed cutoff.
			return DateTime.Now.Ticks > ts.Ticks;
		}
	}
	
	protected override Dictionary<string, object> TerminationInfo {
		get {
			Dictionary<string, object> info = new Dictionary<string, object>();
			
			// The cutoff only matters when expire is true; otherwise NextStage is always used.
			info["Next"] = expire && isExpired ? Expired : NextStage;
			
			return info;
		}
	}

	public LogoStage () : base(new Dictionary<string, object>()) {
	
	}
	

	protected override void LogicEventHandler (Dictionary<string, object> info) {
		// A missing "Type" key throws KeyNotFoundException; only an "Action" of "Start" ends the
		// stage.
		string type = (string)info["Type"];
		
		switch (type) {
		case "Action":
			string action = (string) info[type];
			switch(action) {
			case "Start":
				this.Terminated();
				break;
			}
			break;
		}
		
	}
}
