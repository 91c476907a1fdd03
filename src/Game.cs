/*
 * Drives the chain of stages. On start, and after each level load, it initiates the current stage
 * with the info the last stage left. When a stage terminates, it stores that info and loads the
 * level named by GetNextStage.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Game : MonoBehaviour {
	private Dictionary<string, object> info = new Dictionary<string, object>();

	protected abstract Stage InitialStage { get; }

	protected abstract string GetNextStage (Dictionary<string, object> info);

	void Start () {
		DontDestroyOnLoad(gameObject);
		InitiateStage();
	}

	void OnLevelWasLoaded (int level) {
		InitiateStage();
	}

	private void InitiateStage () {
		Stage stage = InitialStage;
		stage.StageTerminateEvent += StageTerminated;
		stage.Initiate(info);
	}

	private void StageTerminated (Dictionary<string, object> info) {
		// Kept for the stage of the next level.
		this.info = info;
		Application.LoadLevel(GetNextStage(info));
	}
}
