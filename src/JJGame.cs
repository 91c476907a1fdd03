/*
 * Game whose first stage is the Stage component found under the name "Stage"; each following stage
 * name is read from the "Next" entry of the finished stage's termination info.
 */
using System.Collections.Generic;
using UnityEngine;
using DeLog;
using AM;

public class JJGame : Game {
	protected override Stage InitialStage {
		get {
			return SearchHelper.SafeSearchComponent<Stage>("Stage");
		}
	}
	
	protected override string GetNextStage (Dictionary<string, object> info) {
		return (string) info["Next"];
	}

	// Use this for initialization
	void Awake () {

	}
}
