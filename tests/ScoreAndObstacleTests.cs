/*
 * Builds small scenes through TestWorld.Scene and checks score storage and display, the high score
 * scroll, the firefly selector and the obstacle pools. Raise sends a logic event to the first
 * Logic found, always with a Target entry that is null unless given, and Gaze is the Target
 * notification. The setup helpers Best, Scroll, Swarm and Sequencer fill the instance fields that
 * each test then reads. xUnit makes a new instance for each test, so these fields do not carry
 * over between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScoreAndObstacleTests {
	static GameObject Go (string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static void Raise (string type, string sub, GameObject target = null) {
		// Only scenes with a MainMenuLogic use this; the Sequencer scene builds no Logic and its
		// tests never raise events.
		Object.FindObjectOfType<Logic>().InLogicEvent(new Dictionary<string, object> { { "Type", type }, { type, sub }, { "Target", target } });
	}

	static void Gaze (GameObject target) {
		Raise("Notification", "Target", target);
	}

	static ScoreManager Manager (int size) {
		ScoreManager m = Go("Scores").AddComponent<ScoreManager>();
		m.scoreboardSize = size;
		return m;
	}

	BestScoreTracker best;

	void Best (float distance, System.Action more) {
		TestWorld.Scene(() => {
			Go("Logic").AddComponent<MainMenuLogic>();
			Manager(3);
			GameManager gm = Go("GM").AddComponent<GameManager>();
			// The player is dead with the given distance, which is the score the best-score
			// tracker and the table pick up.
			gm.isAlive = false;
			gm.player = Go("Lamper");
			gm.player.AddComponent<DefaultLamper>().distanceTraveled = distance;
			best = Go("Best").AddComponent<BestScoreTracker>();
			Animator a = best.gameObject.AddComponent<Animator>();
			a.AddState("Idle");
			a.AddState("Wow");
			// Wow() reports whether the "Wowweeee" trigger moved the animator from Idle to Wow.
			a.AddTransition("Idle", "Wowweeee", "Wow");
			more();
		});
		// One frame runs the components' startup before any assert.
		Host.Frame();
	}

	bool Wow () {
		Raise("Action", "UpdateScore");
		Host.Frame();
		return best.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Wow");
	}

	[Fact]
	public void Scores () {
		TextMesh board = null;
		Best(50.7f, () => {
			PlayerPrefs.SetInt("1Rank", 3);
			Go("Reset").AddComponent<ResetScript>();
			board = Go("Board").AddComponent<ScoreBoard>().gameObject.AddComponent<TextMesh>();
		});
		// A distance of 50.7 appears as 50 in a three-row board whose other rows are 0.
		Assert.Equal("1) 50\n2) 0\n3) 0\n", board.text);
		Assert.True(Wow());
		Assert.Equal("50", best.GetComponent<Text>().Content);
		// The key set before startup has been removed by the reset script, and Coin reads 1000.
		Assert.False(PlayerPrefs.HasKey("1Rank"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void BestScoreNotBeatenShowsAtOnce () {
		// A stored best of 80 beats 50, so 80 is shown at once without the Wow animation, while 50
		// is still stored as Score0.
		Best(50, () => PlayerPrefs.SetFloat("BestScore", 80));
		Assert.Equal("80", best.GetComponent<Text>().Content);
		Assert.False(Wow());
		Assert.Equal(50, PlayerPrefs.GetInt("Score0"));
	}

	[Fact]
	public void ScoreTableRanksAndIsKept () {
		ScoreManager m = null;
		TestWorld.Scene(() => m = Manager(3));
		foreach (int s in new[] { 10, 30, 20, 5, 25 }) {
			m.InsertScore(s);
		}
		// Only the three highest are kept, in descending order: 10, 30, 20, 5, 25 gives 30, 25,
		// 20.
		Assert.Equal(new[] { 30, 25, 20 }, m.GetAllScores());
		// A second manager is destroyed, and Unity's overloaded == reports a destroyed object as
		// null.
		Assert.True(Manager(3) == null);
		Host.Reset();
		// The table survives Host.Reset; a size-4 board in a new level reads the stored 30, 25, 20
		// with 0 in the fourth slot.
		Host.Level("Test", () => m = Manager(4));
		Host.Start("Test");
		Assert.Equal(new[] { 30, 25, 20, 0 }, m.GetAllScores());
	}

	TextMesh text;
	GameObject scroll, other;

	void Scroll () {
		TestWorld.Scene(() => {
			Go("Logic").AddComponent<MainMenuLogic>();
			scroll = Go("Scroll");
			scroll.transform.rotation = Quaternion.Euler(0, 0, 30);
			// The scroll starts at the origin tilted 30 degrees on z; opened, it should sit at
			// this offset with z at 0.
			scroll.AddComponent<HighScoreScroll>().MoveToOffset = new Vector3(0, 2, -3);
			GameObject paper = Go("Paper", scroll.transform);
			paper.AddComponent<Animator>();
			text = paper.AddComponent<TextMesh>();
			other = Go("Other");
		});
		Host.Frame();
		// The paper text starts fully transparent.
		Assert.Equal(0, text.color.a);
		Gaze(scroll);
	}

	void Rolled (bool open) {
		Host.Run(3);
		Assert.True(scroll.transform.position == (open ? new Vector3(0, 2, -3) : Vector3.zero));
		// The angle is compared to 3 decimal places.
		Assert.Equal(open ? 0 : 30, scroll.transform.eulerAngles.z, 3);
		Assert.Equal(open ? 1 : 0, text.color.a);
		Assert.Equal(open, text.GetComponent<Animator>().GetBool("open"));
	}

	[Fact]
	public void HighScoreScroll () {
		Scroll();
		Rolled(true);
		Gaze(null);
		Rolled(false);
	}

	[Fact]
	public void ScrollTurnsBackMidway () {
		Scroll();
		// After 0.2 seconds the scroll is still moving, so the gaze changes midway.
		Host.Run(0.2f);
		Gaze(other);
		Rolled(false);
		Gaze(scroll);
		Host.Run(3);
		Gaze(other);
		Host.Run(0.2f);
		Gaze(scroll);
		Rolled(true);
	}

	static GameObject Firefly (MeshSelectorController selector) {
		GameObject f = Go("Firefly", selector.transform);
		f.AddComponent<Animator>();
		// A firefly counts only once it is in the selector's list.
		selector.fireflyObjects.Add(f);
		return f;
	}

	GameObject[] f;

	bool Lit (int i) {
		return f[i].GetComponent<Animator>().GetBool("selecting");
	}

	void Swarm () {
		TestWorld.Scene(() => {
			Go("Logic").AddComponent<MainMenuLogic>();
			MeshSelectorController selector = Go("Selector").AddComponent<MeshSelectorController>();
			f = new[] { Firefly(selector), Firefly(selector) };
			Go("Border", selector.transform).AddComponent<BorderBoxLogicListener>();
			other = Go("Other");
		});
		Host.Frame();
		Gaze(f[0]);
		Gaze(f[1]);
		// Gazing at one firefly and then the other leaves both lit.
		Assert.True(Lit(0) && Lit(1));
	}

	[Fact]
	public void Fireflies () {
		Swarm();
		Gaze(other);
		Assert.False(Lit(0) || Lit(1));
		Gaze(f[0]);
		// Enter turns off the firefly under gaze.
		Raise("Action", "Enter");
		Assert.False(Lit(0));
	}

	[Fact]
	public void FirefliesStopOnlyOnEnterOrGazeAtNothing () {
		Swarm();
		// Exit does not stop the fireflies.
		Raise("Action", "Exit");
		Assert.True(Lit(0) && Lit(1));
		Gaze(null);
		Assert.False(Lit(0) || Lit(1));
	}

	ObstacleSequenceLogicListener seq;

	void Sequencer () {
		TestWorld.Scene(() => {
			GameObject design = Host.Prefab(null, () => {
				GameObject d = Go("Design");
				// The design sits at (10, 0, 0), with Rock at local (0, 0, 5) and Log turned 90
				// degrees about y.
				d.transform.position = new Vector3(10, 0, 0);
				Go("Rock", d.transform).transform.localPosition = new Vector3(0, 0, 5);
				Go("Log", d.transform).transform.localRotation = Quaternion.Euler(0, 90, 0);
				return d;
			});
			// The pool prefabs carry the same names as the design's children.
			Go("Obstacles").AddComponent<ObstacleDictionary>().ObstaclePrefabs = new[] { Host.Prefab(null, () => Go("Rock")), Host.Prefab(null, () => Go("Log")) };
			seq = Go("Sequencer").AddComponent<ObstacleSequenceLogicListener>();
			seq.sequences = new[] { new ObstacleSequenceLogicListener.ObstacleSequence { DesignObstaclePrefabs = new[] { design } } };
		});
		Host.Frame();
	}

	[Fact]
	public void Obstacles () {
		Sequencer();
		GameObject[] got = seq.GetRandomObstacleSequenceFromPool()[0];
		Assert.Equal("Rock Log", got[0].name + " " + got[1].name);
		// The Rock is placed at the design's local (0, 0, 5), not at the world (10, 0, 5).
		Assert.True(got[0].transform.position == new Vector3(0, 0, 5));
		Assert.True(got[1].transform.rotation == Quaternion.Euler(0, 90, 0));
		Assert.True(got[0].activeSelf);
		// The second obstacle of a sequence becomes active one frame later.
		Assert.False(got[1].activeSelf);
		Host.Frame();
		Assert.True(got[1].activeSelf);
		seq.ReturnToPool(got[0]);
		Assert.False(got[0].activeSelf);
	}

	[Fact]
	public void ObstaclePoolLookupAndPick () {
		Sequencer();
		Assert.Null(ObstacleDictionary.Instance["Stone"]);
		// A listener with no sequences returns null.
		Assert.Null(Go("Empty").AddComponent<ObstacleSequenceLogicListener>().GetRandomObstacleSequenceFromPool());
		GameObject first = seq.GetRandomObstacleSequenceFromPool()[0][0];
		seq.ReturnToPool(first);
		GameObject again = seq.GetRandomObstacleSequenceFromPool()[0][0];
		// A returned obstacle is handed out again, with no parent.
		Assert.Same(first, again);
		Assert.Null(again.transform.parent);
		seq.sequences = new[] { seq.sequences[0], new ObstacleSequenceLogicListener.ObstacleSequence { DesignObstaclePrefabs = new GameObject[0] } };
		HashSet<int> picked = new HashSet<int>();
		for (int i = 0; i < 30; i++) {
			// Length is 1 for the first sequence and 0 for the empty one, so seeing both lengths
			// in 30 draws shows that both sequences get picked.
			picked.Add(seq.GetRandomObstacleSequenceFromPool().Length);
		}
		Assert.Equal(2, picked.Count);
	}
}
