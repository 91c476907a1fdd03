using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests {
	static Dictionary<string, object> ended;
	static Logic logic;
	static List<string> heard;

	static void Until (string level) {
		// Polls for at most 3000 frames, so a level that never loads fails the assert, which then
		// names the level it stayed in.
		for (int i = 0; i < 3000 && Application.loadedLevelName != level; i++) {
			Host.Frame();
		}
		Assert.Equal(level, Application.loadedLevelName);
	}

	static void Catch () {
		// The handler is bound to the Stage that exists now, so Catch must run before that stage
		// ends; after a level change it must be called again, as Gameplay does.
		Object.FindObjectOfType<Stage>().StageTerminateEvent += i => ended = i;
	}

	static float Fill (string collider) {
		// Bar puts the collider under its bar, so the bar is found as the collider's parent.
		return Fill(GameObject.Find(collider).transform.parent.GetComponent<ProgressBar>());
	}

	static float Fill (ProgressBar bar) {
		// The fill is read as the foreground's x scale; with maxFill 1, a full bar reads 1.
		return bar.foreground.transform.localScale.x;
	}

	static string Stand () {
		Transform stand = GameObject.Find("Stand").transform;
		// Exactly one child is required, so a model left over from an earlier choice fails the
		// test.
		Assert.Equal(1, stand.childCount);
		return stand.GetChild(0).name;
	}

	static Object Res (string path) {
		return Resources.Load<GameObject>("Prefabs/" + path);
	}

	static void Gaze (string collider) {
		Program.LookAt(GameObject.Find(collider).transform.position);
	}

	// Logo to menu, wrapper turned, LamperLook chosen, start bar gazed at.
	static void Play (bool check = false, string scene = "Gameplay") {
		TestWorld.Game("Logo");
		Until("MainMenu");
		Host.Frame();
		// This 20 degree yaw is what MainMenu expects back as StartRotation and what Loading
		// expects restored after the round trip.
		GameObject.FindGameObjectWithTag("MainCameraWrapper").transform.rotation = Quaternion.Euler(0, 20, 0);
		if (check) {
			Assert.Equal("LamperOriginal(Clone)", Stand());
			Assert.Equal(1, Fill("LamperOriginalCollider"));
		}
		Gaze("LamperLookCollider");
		// Two seconds of gaze are long enough for the LamperLook bar to fill and take the choice.
		Host.Run(2);
		if (check) {
			Assert.Equal("LamperLook", GameManager.instance.selectedLamper);
			Assert.Equal("LamperLook(Clone)", Stand());
			Assert.Equal(0, Fill("LamperOriginalCollider"));
		}
		Catch();
		// Overriding the scene lets MainMenu end in Logo instead of Gameplay.
		Object.FindObjectOfType<StartProgressBar>().sceneToLoad = scene;
		Gaze("StartCollider");
		Until(scene);
	}

	[Fact]
	public void MainMenu () {
		Play(true, "Logo");
		Assert.Equal("Logo", ended["Next"]);
		Assert.Same(Res("Lampers/LamperLook"), ended["Character"]);
		Assert.Same(Res("Cameras/LamperLookCamera"), ended["Camera"]);
		// Uses Unity's quaternion ==, which compares approximately, instead of Assert.Equal on the
		// boxed value.
		Assert.True(Quaternion.Euler(0, 20, 0) == (Quaternion)ended["StartRotation"]);
	}

	[Fact]
	public void Gameplay () {
		Play();
		GameManager gm = GameManager.instance;
		Assert.Equal("LamperLook", gm.player.name);
		Assert.Same(gm.DiveCamera, gm.player.GetComponent<LookLamper>().CameraHolder);
		Assert.Same(gm.player, gm.DiveCamera.GetComponent<ICamera>().Target);
		Catch();
		// Pitching down 60 degrees is what sends the Gameplay stage to Loading, with MainMenu as
		// its Destination.
		Program.Turn(Quaternion.Euler(-60, 0, 0));
		Until("Loading");
		Assert.Equal("MainMenu", ended["Destination"]);
		Assert.Same(Res("Lampers/LamperLook"), ended["Character"]);
	}

	// The motion bar's choice goes through Loading on to the level chosen, with the same character and camera.
	[Fact]
	public void Loading () {
		Play();
		Catch();
		Program.Turn(Quaternion.Euler(-60, 0, 0));
		Until("Loading");
		// The first Until waits for Loading and the second for the menu it forwards to.
		Until("MainMenu");
		Assert.Equal("MainMenu", ended["Next"]);
		Assert.Same(Res("Lampers/LamperLook"), ended["Character"]);
		Assert.Same(Res("Cameras/LamperLookCamera"), ended["Camera"]);
		Assert.True(Quaternion.Euler(0, 20, 0) == GameObject.FindGameObjectWithTag("MainCameraWrapper").transform.rotation);
		// The stand is checked one frame after the menu loads, when it holds the restored model.
		Host.Frame();
		Assert.Equal("LamperLook(Clone)", Stand());
	}

	/// <summary>
	/// The logic is parented under the stage as a real level would have it; logic and heard are
	/// replaced on every call, and events raised while the world starts come before the listener is
	/// added.
	/// </summary>
	static MainMenuStage Scene (System.Action build) {
		MainMenuStage stage = null;
		TestWorld.Scene(() => {
			stage = new GameObject("Stage").AddComponent<MainMenuStage>();
			logic = new GameObject("Logic").AddComponent<MainMenuLogic>();
			logic.transform.parent = stage.transform;
			build();
		});
		heard = new List<string>();
		// Each raised event is recorded by the value under its own type key, so {Type: Action,
		// Action: Start} adds "Start".
		logic.LogicEvent += e => heard.Add((string)e[(string)e["Type"]]);
		return stage;
	}

	/// <summary>
	/// Say("Notification", "Target", "Target", x) builds {Type: Notification, Notification: Target,
	/// Target: x}.
	/// </summary>
	static void Say (string type, string what, string key = null, object value = null) {
		Dictionary<string, object> e = new Dictionary<string, object>();
		e["Type"] = type;
		e[type] = what;
		if (key != null) {
			e[key] = value;
		}
		logic.InLogicEvent(e);
	}

	static void Look (object target) {
		Say("Notification", "Target", "Target", target);
	}

	static T Bar<T> (string name, Transform parent = null) where T : ProgressBar {
		T bar = new GameObject(name).AddComponent<T>();
		bar.transform.parent = parent;
		bar.selectionCollider = new GameObject(name + "Collider");
		bar.selectionCollider.transform.parent = bar.transform;
		bar.foreground = new GameObject("F");
		bar.selectingParticleEffect = new GameObject("S");
		bar.selectedParticleEffect = new GameObject("D");
		// With these settings the ProgressBar test expects about 0.3 after half a second of gaze
		// and about 0.15 after a further quarter second looking away.
		bar.maxFill = 1;
		bar.progressScaler = 10;
		return bar;
	}

	[Fact]
	public void ProgressBar () {
		ProgressBar bar = null, held = null;
		Scene(() => {
			bar = Bar<StartProgressBar>("A");
			held = Bar<StartProgressBar>("B");
			// The held bar is shown full at the end without ever being looked at.
			held.defaultSelected = true;
		});
		Look(bar.selectionCollider);
		Host.Run(0.5f);
		Assert.Equal(0.3f, Fill(bar), 2);
		Look(null);
		Host.Run(0.25f);
		Assert.Equal(0.15f, Fill(bar), 2);
		Look(bar.selectionCollider);
		Host.Run(3);
		Assert.Equal(1, Fill(bar));
		Assert.Equal(1, Fill(held));
		// Assert.Single with a value requires that exactly one recorded event is "Start", even
		// though the bar stays full for the rest of the three seconds.
		Assert.Single(heard, "Start");
	}

	// Another object or a parentless collider fills no bar; another bar's Selected empties a full one, its own doesn't.
	[Fact]
	public void BarChoice () {
		ProgressBar a = null, b = null;
		Scene(() => {
			// The selected lamper name "P" matches the Player-tagged object placed in the same
			// slot as bar A.
			new GameObject("GM").AddComponent<GameManager>().selectedLamper = "P";
			a = Bar<CharacterSelectProgressbar>("A", new GameObject("Slot").transform);
			GameObject p = new GameObject("P");
			p.tag = "Player";
			p.transform.parent = a.transform.parent;
			a.gameObject.AddComponent<AudioSource>();
			a.gameObject.AddComponent<AudioSource>();
			b = Bar<StartProgressBar>("B");
		});
		Host.Frame();
		Look(a.selectionCollider);
		Host.Run(0.5f);
		b.selectionCollider.transform.parent = null;
		Look(b.selectionCollider);
		Host.Run(0.5f);
		Assert.Equal(0, Fill(b));
		// A Selected naming bar A's own object fills it to 1 within a frame.
		Say("Notification", "Selected", "Selected", a.gameObject);
		Host.Frame();
		Assert.Equal(1, Fill(a));
		Say("Notification", "Selected", "Selected", b.gameObject);
		Host.Frame();
		Assert.Equal(0, Fill(a));
	}

	// A SelectedCharacter without both Character and Camera loads nothing; a Start without Destination throws.
	[Fact]
	public void MenuStage () {
		MainMenuStage stage = Scene(() => { });
		// Registers a prefab under Prefabs/Lampers/L, so the character name "L" resolves.
		Host.Prefab("Prefabs/Lampers/L", () => new GameObject("L"));
		stage.DiveCameraWrapper = new GameObject("W");
		// The stage is initiated with an empty dictionary, so no earlier choice is carried in.
		stage.Initiate(new Dictionary<string, object>());
		Catch();
		Say("Notification", "SelectedCharacter", "Character", "L");
		Say("Action", "Start", "Destination", "X");
		Assert.Equal("X", ended["Next"]);
		Assert.Null(ended["Character"]);
		Assert.Null(ended["Camera"]);
		Assert.Throws<KeyNotFoundException>(() => Say("Action", "Start"));
	}

	[Fact]
	public void CameraSelectEventListener () {
		CameraSelectEventListener listener = null;
		Scene(() => listener = new GameObject("C").AddComponent<CameraSelectEventListener>());
		// An object named X maps to the prefab at Prefabs/Cameras/XCamera.
		GameObject camera = Host.Prefab("Prefabs/Cameras/XCamera", () => new GameObject("XCamera"));
		Say("Notification", "Selected", "Selected", new GameObject("X"));
		Assert.Same(camera, listener.CurrentlySelectedCameraPrefab);
		// No prefab is registered for Y, so selecting it clears the current camera prefab.
		Say("Notification", "Selected", "Selected", new GameObject("Y"));
		Assert.Null(listener.CurrentlySelectedCameraPrefab);
	}
}
