using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world: the test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld {
	// A new world: no objects, levels or prefabs; PlayerPrefs and logs in a folder of its own.
	public static void Fresh () {
		Host.Reset();
		Host.DataPath = Path.Combine(Path.GetTempPath(), "lamper-tests", Path.GetRandomFileName());
		GA.Events.Clear();
	}

	// A new world holding one level built as a scene file would be: Awake runs once the builder is done.
	public static void Scene (Action build) {
		Fresh();
		Host.Level("Test", build);
		Host.Start("Test");
	}

	// A new world with the game's levels and prefabs (those the start registers).
	public static void Game (string level) {
		Fresh();
		Program.Register();
		Host.Start(level);
	}
}
