// The start: does Unity's part for the game -- builds the levels and prefabs a scene would hold, runs the frames and turns
// the head through the gyro. The game's own scripts do the rest.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Each name is both a prefab name under Prefabs/Lampers and the name of a figure in the menu;
	/// the first one is the default choice.
	/// </summary>
	static readonly string[] Lampers = { "LamperOriginal", "LamperLook" };

	public static int Main (string[] args) {
		string choice = args.Length > 0 ? args[0] : Lampers[0];
		// An unknown name ends the program with exit code 2 before any level is built.
		if (Array.IndexOf(Lampers, choice) < 0) {
			Console.Error.WriteLine("Unknown lamper '" + choice + "'; choose one of: " + string.Join(", ", Lampers));
			return 2;
		}
		// Saved data goes to a folder under the system temp path, and the setter creates that
		// folder.
		Host.DataPath = Path.Combine(Path.GetTempPath(), "lamper-example");
		// Levels are registered before Start loads Logo by name.
		Register();
		Host.Start("Logo");
		// level is the last level name seen, and null forces a report on the first frame. chosen
		// is the last lamper GameManager reported, menus counts entries into MainMenu, and entered
		// is the game time of the last level change.
		string level = null, chosen = "";
		int menus = 0;
		float entered = 0;
		// At the default step of 1/60 second, 60 * 120 = 7200 frames give at most two minutes of
		// game time.
		for (int frame = 0; frame < 60 * 120; frame++) {
			if (Application.loadedLevelName != level) {
				// GameManager is kept across the load, so it still holds the distance of the
				// finished run.
				if (level == "Gameplay") {
					Console.WriteLine("Distance flown: " + GameManager.instance.distance);
				}
				level = Application.loadedLevelName;
				entered = Time.time;
				Console.WriteLine("Level: " + level);
				// The count only rises while level is MainMenu. A second entry means a run has
				// ended, so half a second more is run before the loop stops.
				if (level == "MainMenu" && ++menus == 2) {
					Host.Run(0.5f);
					break;
				}
			}
			if (level == "MainMenu") {
				if (GameManager.instance.selectedLamper != chosen) {
					chosen = GameManager.instance.selectedLamper;
					Console.WriteLine("Lamper chosen: " + chosen);
				}
				// The head first gazes at the chosen lamper's collider, made by MakeBar, and then
				// at StartCollider once GameManager reports that lamper. With choice LamperLook,
				// for example, it looks at LamperLookCollider until selectedLamper becomes
				// LamperLook.
				LookAt(GameObject.Find(chosen == choice ? "StartCollider" : choice + "Collider").transform.position);
			} else if (level == "Gameplay") {
				float t = Time.time - entered;
				// This is true once per whole second. With a step of 1/60, t = 1.0083 gives 1
				// while t minus the step gives 0, so one line is printed.
				if ((int)t != (int)(t - Time.deltaTime)) {
					Console.WriteLine("Distance: " + GameManager.instance.distance);
				}
				// For the first four seconds the head yaws back and forth by up to 30 degrees, one
				// full swing every pi seconds; after that it holds Euler(-60, 0, 0).
				Turn(t < 4 ? Quaternion.Euler(0, 30 * Mathf.Sin(t * 2), 0) : Quaternion.Euler(-60, 0, 0));
			}
			// A level change asked for during this frame only shows in loadedLevelName on the next
			// pass.
			Host.Frame();
		}
		// When the loop breaks, MainMenu is loaded, and its builder made the ScoreBoard together
		// with its TextMesh.
		Console.WriteLine("Score board:\n" + UnityEngine.Object.FindObjectOfType<ScoreBoard>().GetComponent<TextMesh>().text);
		return 0;
	}

	// The levels and prefabs, as the scene files and Resources would hold them.
	public static void Register () {
		Host.Level("Logo", BuildLogo);
		Host.Level("MainMenu", BuildMainMenu);
		Host.Level("Gameplay", BuildGameplay);
		// Loading holds only its stage and logic objects.
		Host.Level("Loading", () => MakeStage<LoadingStage, LoadingLogic>());
		foreach (string name in Lampers) {
			// Each closure gets its own copy of the name.
			string lamper = name;
			Host.Prefab("Prefabs/Lampers/" + lamper, () => BuildLamper(lamper));
			// For LamperLook the paths are Prefabs/Lampers/LamperLook and
			// Prefabs/Cameras/LamperLookCamera.
			Host.Prefab("Prefabs/Cameras/" + lamper + "Camera", () => BuildCamera(lamper + "Camera"));
		}
	}

	/// <summary>
	/// Needs a main camera with a parent, as MakeHead builds. The world rotation that looks from
	/// the head to the target is made relative to that parent, then handed to Turn.
	/// </summary>
	public static void LookAt (Vector3 target) {
		Transform head = Camera.main.transform;
		Turn(Quaternion.Inverse(head.parent.rotation) * Quaternion.LookRotation(target - head.position));
	}

	// The gyro attitude that JayCombatCamera turns into this local head rotation (the inverse of its conversion).
	public static void Turn (Quaternion local) {
		// Strips the trailing 180 degree roll. The component shuffle below is undone by the map
		// taking q to (q.y, q.z, -q.x, -q.w), and the Euler(90, 0, 90) factor is stripped last.
		Quaternion p = local * Quaternion.Inverse(Quaternion.Euler(0, 0, 180));
		Host.Gyro = new Quaternion(-p.z, p.x, p.y, -p.w) * Quaternion.Inverse(Quaternion.Euler(90, 0, 90));
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to it; with no parent
	/// they are world coordinates.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Builds a root named Stage holding TStage, with a child named Logic holding TLogic, and
	/// returns the stage component.
	/// </summary>
	static Stage MakeStage<TStage, TLogic> () where TStage : Stage where TLogic : Logic {
		GameObject stage = Make("Stage");
		Make("Logic", stage.transform).AddComponent<TLogic>();
		return stage.AddComponent<TStage>();
	}

	/// <summary>
	/// Only Logo builds the Game object. GameManager.Awake marks it kept, so every manager on it
	/// lasts into later levels.
	/// </summary>
	static void BuildLogo () {
		GameObject game = Make("Game");
		game.AddComponent<GameManager>();
		game.AddComponent<ScoreManager>();
		game.AddComponent<DL.DeLogger>();
		game.AddComponent<AnalysisManagerInitialConditionController>();
		game.AddComponent<JJGame>();
		((LogoStage)MakeStage<LogoStage, LogoLogic>()).NextStage = "MainMenu";

		GameObject logo = Make("Logo");
		Animator animator = logo.AddComponent<Animator>();
		animator.AddState("Idle");
		animator.AddState("Enter", 1, "Exit");
		animator.AddState("Exit", 0.5f, "ToStatic");
		animator.AddState("ToStatic");
		animator.AddTransition("Idle", "Base Layer.Enter", "Enter");
		// LogoEntity raises an event when the animator reaches Exit or ToStatic.
		logo.AddComponent<LogoEntity>().StateNames = new[] { "Exit", "ToStatic" };

		GameObject flash = Make("Flash");
		flash.AddComponent<MeshRenderer>();
		flash.AddComponent<FlashLogicListener>();
	}

	static void BuildMainMenu () {
		((MainMenuStage)MakeStage<MainMenuStage, MainMenuLogic>()).DiveCameraWrapper = MakeHead("DiveCameraWrapper").transform.parent.gameObject;

		GameObject selection = Make("CharacterSelection");
		selection.AddComponent<CharacterSelection>().characterStand = Make("Stand", null, 0, -2, 8);
		for (int i = 0; i < Lampers.Length; i++) {
			// Slot i sits at x = i * 6 - 3, which is -3 for LamperOriginal and 3 for LamperLook,
			// both at z = 10.
			GameObject slot = Make("Slot" + i, selection.transform, i * 6 - 3, 0, 10);
			// Named like its prefab and tagged Player, one unit above its slot.
			GameObject lamper = Make(Lampers[i], slot.transform, 0, 1);
			lamper.tag = "Player";
			lamper.AddComponent<Animator>();
			GameObject bar = Make("Bar", slot.transform);
			bar.AddComponent<AudioSource>();
			bar.AddComponent<AudioSource>();
			// Gives the bar the collider that Main aims at, such as LamperOriginalCollider.
			MakeBar(bar.AddComponent<CharacterSelectProgressbar>(), Lampers[i]);
		}
		// Makes StartCollider, the gaze target once a lamper is chosen.
		MakeBar(Make("StartBar", null, 0, 3, 10).AddComponent<StartProgressBar>(), "Start");
		// The TextMesh goes on first; Main prints its text at the end.
		Make("ScoreBoard", null, 5, 2, 10).AddComponent<TextMesh>().gameObject.AddComponent<ScoreBoard>();
	}

	static void MakeBar (ProgressBar bar, string name) {
		Transform t = bar.transform;
		// A null name, as for the motion bar, gets no collider, so the gaze ray cannot pick that
		// bar.
		if (name != null) {
			bar.selectionCollider = Make(name + "Collider", t);
			// A thin 2 by 1 box that the head's gaze ray can hit.
			bar.selectionCollider.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
		}
		bar.foreground = Make("Foreground", t);
		bar.background = Make("Background", t);
		bar.selectingParticleEffect = Make("Selecting", t);
		bar.selectedParticleEffect = Make("Selected", t);
		bar.selectingParticleEffect.AddComponent<ParticlePlayground.PlaygroundParticlesC>();
		bar.selectedParticleEffect.AddComponent<ParticlePlayground.PlaygroundParticlesC>();
		bar.maxFill = 1;
		bar.progressScaler = 10;
	}

	static void BuildGameplay () {
		MakeStage<GamePlayStage, GamePlayLogic>();
		int wall = LayerMask.NameToLayer("Wall");
		// Floor and ceiling sit at y = -3 and 3, and the sides at x = -3 and 3. Each is 1000 long
		// and centred at z = 500, so together they close a 6 by 6 tunnel from z = 0 to 1000.
		Vector3[] centres = { new Vector3(0, -3, 500), new Vector3(0, 3, 500), new Vector3(-3, 0, 500), new Vector3(3, 0, 500) };
		Vector3[] sizes = { new Vector3(6, 0.2f, 1000), new Vector3(6, 0.2f, 1000), new Vector3(0.2f, 6, 1000), new Vector3(0.2f, 6, 1000) };
		for (int i = 0; i < 4; i++) {
			GameObject side = Make("Wall" + i, null, centres[i].x, centres[i].y, centres[i].z);
			side.layer = wall;
			side.AddComponent<BoxCollider>().size = sizes[i];
		}
	}

	static GameObject BuildLamper (string name) {
		GameObject lamper = Make(name);
		lamper.tag = "Player";
		if (name == "LamperLook") {
			lamper.AddComponent<LookLamper>();
		} else {
			lamper.AddComponent<DefaultLamper>();
		}
		return lamper;
	}

	static GameObject BuildCamera (string name) {
		GameObject head = MakeHead(name);
		// LookLamper carries its camera holder itself; DefaultLamper's camera follows it.
		if (name == "LamperLookCamera") {
			head.AddComponent<ICamera>();
		} else {
			head.AddComponent<FollowCamera>().offset = new Vector3(0, 0.5f, -2);
		}
		MotionProgressBar bar = Make("MotionBar", head.transform).AddComponent<MotionProgressBar>();
		MakeBar(bar, null);
		bar.message = "MainMenu";
		// The prefab's root is the wrapper, not the head.
		return head.transform.parent.gameObject;
	}

	// A wrapper around the head camera, which the gyro turns and whose gaze picks things.
	static GameObject MakeHead (string wrapperName) {
		GameObject wrapper = Make(wrapperName);
		wrapper.tag = "MainCameraWrapper";
		GameObject head = Make("Head", wrapper.transform);
		// The MainCamera tag is how Camera.main, which LookAt uses, finds this head.
		head.tag = "MainCamera";
		head.AddComponent<Camera>();
		head.AddComponent<JayCombatCamera>().Passive = false;
		head.AddComponent<GazeLogicListener>();
		return head;
	}
}
