/*
 * Checks the stage flow from Logo into MainMenu, when logic events raised now or later are
 * delivered, LogoLogic's rules, and the analytics that record each event as "level:Type:sub" in
 * GA.Events and in the DeLogger files. Probe is a LogicListener that exposes both ways of raising
 * an event and records each event it hears in "Type:sub" form through Key. Level registers a level
 * built like a scene: a Stage with a Logic child.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AM;
using UnityEngine;
using Xunit;

public class StageFlowTests {
	class Probe : LogicListener {
		public List<string> Seen = new List<string>();

		public override void LogicEventHandler (Dictionary<string, object> e) {
			Seen.Add(Key(e));
		}

		public void Raise (Dictionary<string, object> e, bool later) {
			if (later) {
				AsyncRaiseLogicEvent(e);
			} else {
				RaiseLogicEvent(e);
			}
		}
	}

	static string Key (Dictionary<string, object> e) {
		// With no Type the key is ":", and with a Type but no matching sub entry it is, for
		// example, "Notification:".
		object type, sub = null;
		if (e.TryGetValue("Type", out type)) {
			e.TryGetValue((string)type, out sub);
		}
		return type + ":" + sub;
	}

	static Dictionary<string, object> Note (string name) {
		return new Dictionary<string, object> { { "Type", "Notification" }, { "Notification", name } };
	}

	static void Level<S, L> (string name) where S : Stage where L : Logic {
		Host.Level(name, () => {
			GameObject stage = new GameObject("Stage");
			GameObject logic = new GameObject("Logic");
			logic.transform.parent = stage.transform;
			logic.AddComponent<L>();
			stage.AddComponent<S>();
		});
	}

	static void RunLevel () {
		string level = Application.loadedLevelName;
		// Stops at the first level change or after 600 frames without asserting; callers check
		// where it ended.
		for (int i = 0; i < 600 && Application.loadedLevelName == level; i++) {
			Host.Frame();
		}
	}

	static List<string> Reported () {
		return GA.Events.Select(p => p.Key).ToList();
	}

	static string LogText () {
		return string.Concat(Directory.GetFiles(DL.DeLogger.LogPath).Select(File.ReadAllText));
	}

	[Fact]
	public void StageFlow () {
		TestWorld.Game("Logo");
		RunLevel();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<JJGame>());
		Assert.Equal("MainMenu:Action:Enter", Reported().Last());
	}

	[Fact]
	public void LogicEventRules () {
		TestWorld.Game("Logo");
		Host.Frame();
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		probe.Raise(Note("Ping"), true);
		// An event raised later is not delivered in the same call; it arrives on the next frame.
		Assert.Empty(probe.Seen);
		Host.Frame();
		Assert.Contains("Logo:Notification:Ping", Reported());
		// With an unknown next stage, Ready still draws Action:Start at once, but the level stays
		// Logo after a frame.
		Object.FindObjectOfType<LogoStage>().NextStage = "Nowhere";
		probe.Raise(Note("Ready"), false);
		Assert.Equal(new[] { "Notification:Ping", "Notification:Ready", "Action:Start" }, probe.Seen);
		Host.Frame();
		Assert.Equal("Logo", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Logo"));
	}

	[Fact]
	public void Logo () {
		TestWorld.Game("Logo");
		Level<LogoStage, LogoLogic>("Expired");
		// Expiring sends the logo on to the Expired level registered above, after half a second in
		// the Enter state with the flash fully transparent.
		Object.FindObjectOfType<LogoStage>().expire = true;
		Host.Run(0.5f);
		Assert.True(GameObject.Find("Logo").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Enter"));
		Assert.Equal(0, GameObject.Find("Flash").renderer.material.color.a);
		RunLevel();
		Assert.Equal("Expired", Application.loadedLevelName);
	}

	[Fact]
	public void LogoLogicRules () {
		TestWorld.Fresh();
		LogoLogic logic = new GameObject("Logic").AddComponent<LogoLogic>();
		List<string> seen = new List<string>();
		logic.LogicEvent += e => seen.Add(Key(e));
		GameObject logo = new GameObject("Logo");
		// ToStatic, Exit, ToStatic yield exactly one notification, Return, and it is the last
		// event.
		foreach (string state in new[] { "ToStatic", "Exit", "ToStatic" }) {
			logic.InLogicEvent(new Dictionary<string, object> { { "Type", "Entity State Transition Started" }, { "Entity", logo }, { "StateName", state } });
		}
		Assert.Equal(new[] { "Notification:Return" }, seen.Where(k => k.StartsWith("N")));
		Assert.Equal("Notification:Return", seen.Last());
		// An event with no entries throws UnityException.
		Assert.Throws<UnityException>(() => logic.InLogicEvent(new Dictionary<string, object>()));
	}

	[Fact]
	public void Analytics () {
		TestWorld.Game("Logo");
		DL.DeLogger.DisplayDebugBox = true;
		DL.DeLogger.content = "";
		RunLevel();
		// The exact order of the analytics events from the start of Logo to entering MainMenu.
		string[] names = { "Logo:Action:Enter", "Logo:Notification:Return", "Logo:Notification:Ready", "Logo:Action:Start", "MainMenu:Action:Enter" };
		Assert.Equal(names, Reported());
		Assert.All(GA.Events, p => Assert.Null(p.Value));
		Assert.Contains("AnalysisManager: Logo:Notification:Ready", LogText());
		Assert.Contains("AnalysisManager: Logo:Notification:Ready", DL.DeLogger.content);
	}

	[Fact]
	public void AnalyticsFlagsAndValues () {
		TestWorld.Scene(() => {
			new GameObject("Log").AddComponent<DL.DeLogger>()._DisplayDebugBox = true;
			// With DebugAnalysisInfo off, the report still reaches the log file but not the
			// on-screen content, even with the debug box on.
			new GameObject("AM").AddComponent<AnalysisManagerInitialConditionController>().DebugAnalysisInfo = false;
		});
		DL.DeLogger.content = "";
		AnalysisEvent e = new AnalysisEvent("a").AddLayer("b");
		e.Value = 2;
		AnalysisManager.ReportDesign(e);
		// Setting a Location leaves the reported Value at 2.
		e.Location = Vector3.one;
		AnalysisManager.ReportDesign(e);
		Assert.Equal(new float?[] { 2, 2 }, GA.Events.Select(p => p.Value));
		Assert.Contains("a:b| Value: 2", LogText());
		Assert.Equal("", DL.DeLogger.content);
	}
}
