/*
 * Check how the flying lampers move, stop at and slide along walls, and respond to speed caps,
 * death and webs. They also cover followers, pipe-chosen activation and pipe chunk measurements.
 * Fly and Chase each build a small scene with a fresh GameManager stored in the static gm, let an
 * optional callback add or change pieces, then advance time before the test reads positions and
 * speeds. Walls are box colliders made by Wall, while the pipe tests send logic events directly or
 * measure a hand-built Chunk.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlightTests {
	/// <summary>
	/// Set by each scene builder so the setup lambdas and the assertions reach the current scene's
	/// GameManager.
	/// </summary>
	static GameManager gm;

	/// <summary>
	/// The parent is set before the local position, so x, y and z are relative to the parent when
	/// one is given.
	/// </summary>
	static GameObject Go (string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A box of size w by 6 by d centred at (x, 0, z); in the stub, the first request for a new
	/// layer name such as Wall hands out layer 8.
	/// </summary>
	static GameObject Wall (float x, float z, float w, float d, string layer = "Wall") {
		GameObject wall = Go("Wall", x, 0, z);
		wall.layer = LayerMask.NameToLayer(layer);
		wall.AddComponent<BoxCollider>().size = new Vector3(w, 6, d);
		return wall;
	}

	/// <summary>
	/// Builds the manager, a thin wall whose face lies at x 2.9 running 1000 units along z, and a
	/// lamper of type T at the origin whose camera holder looks along look. more runs last to add
	/// or change pieces, then one second passes.
	/// </summary>
	static T Fly<T> (Vector3 look, System.Action<T> more = null) where T : Baselamper {
		T lamper = null;
		TestWorld.Scene(() => {
			gm = Go("GM").AddComponent<GameManager>();
			Wall(3, 500, 0.2f, 1000);
			lamper = Go("Lamper").AddComponent<T>();
			lamper.CameraHolder = Go("Head");
			lamper.CameraHolder.transform.rotation = Quaternion.LookRotation(look);
			if (more != null) more(lamper);
		});
		Host.Run(1);
		return lamper;
	}

	static Vector3 At (Component c) {
		return c.transform.position;
	}

	[Fact]
	public void Flight () {
		FollowCamera cam = null;
		DefaultLamper d = Fly<DefaultLamper>(Vector3.right, l => {
			cam = Go("Cam").AddComponent<FollowCamera>();
			cam.Target = l.gameObject;
			cam.offset = new Vector3(0, 1, -2);
		});
		// Flying right, the lamper stops 0.5 short of the wall face at x 2.9 while still moving
		// about 5 along z.
		Assert.Equal(2.4f, At(d).x, 3);
		Assert.Equal(5.01f, At(d).z, 2);
		Assert.Equal(5, gm.distance);
		Assert.Equal(5.025f, d.ForwardSpeed, 3);
		// The follow camera sits exactly at the lamper plus its offset, with no lag after one
		// second.
		Assert.Equal(At(d) + cam.offset, At(cam));

		// LookLamper as the game pairs it with its camera: it stays between the tunnel's walls.
		TestWorld.Game("Gameplay");
		gm = Go("GM").AddComponent<GameManager>();
		Object.FindObjectOfType<Stage>().Initiate(new Dictionary<string, object> {
			{ "Character", Resources.Load<GameObject>("Prefabs/Lampers/LamperLook") },
			{ "Camera", Resources.Load<GameObject>("Prefabs/Cameras/LamperLookCamera") },
			{ "StartRotation", Quaternion.identity } });
		Program.Turn(Quaternion.Euler(-20, 30, 0));
		LookLamper l = gm.player.GetComponent<LookLamper>();
		// The tunnel bound is checked on every one of the 180 frames, not only at the end.
		for (int i = 0; i < 180; i++) {
			Host.Frame();
			Assert.True(Mathf.Abs(At(l).x) < 3 && Mathf.Abs(At(l).y) < 3, "left the tunnel at " + At(l));
		}
		// After 180 frames the camera holder is at z about 15.11, and the lamper stays exactly 2
		// ahead of it.
		Assert.Equal(15.11f, At(l.CameraHolder.transform).z, 2);
		Assert.Equal(2, At(l).z - At(l.CameraHolder.transform).z, 3);
		Assert.Equal(15, gm.distance);
	}

	[Fact]
	public void WallsStopAndSlide () {
		// Starting at (2, 0, 0) and looking diagonally up and right, the lamper is expected short
		// of the wall face at x 2.9 yet 2.137 up, so the blocked sideways part does not stop the
		// upward part.
		DefaultLamper d = Fly<DefaultLamper>(new Vector3(1, 1, 0), l => l.transform.position = new Vector3(2, 0, 0));
		Assert.Equal(2.546f, At(d).x, 3);
		Assert.Equal(2.137f, At(d).y, 3);
		// A wall across the path at z 3, with its face at z 2.9, stops straight flight at z 2.484.
		Assert.Equal(2.484f, At(Fly<DefaultLamper>(Vector3.forward, l => Wall(0, 3, 6, 0.2f))).z, 3);
		// The same wall tagged Exit, or left on the Default layer, is passed as if absent: both
		// reach z 5.01, like open flight.
		Assert.Equal(5.01f, At(Fly<DefaultLamper>(Vector3.forward, l => Wall(0, 3, 6, 0.2f).tag = "Exit")).z, 2);
		Assert.Equal(5.01f, At(Fly<DefaultLamper>(Vector3.forward, l => Wall(0, 3, 6, 0.2f, "Default"))).z, 2);
		// Turned 45°, the 20-wide wall lies along (1, 0, -1), so flight along +z is deflected
		// along it toward -x, ending near x -2.68 while z still reaches 5.03.
		d = Fly<DefaultLamper>(Vector3.forward, l => Wall(0, 3, 20, 0.2f).transform.rotation = Quaternion.Euler(0, 45, 0));
		Assert.Equal(-2.676f, At(d).x, 2);
		Assert.Equal(5.03f, At(d).z, 2);
		// A second wall at x 1 has its face at 0.9; the LookLamper, flying diagonally, is expected
		// exactly at that face with its camera holder still 2 behind in z.
		LookLamper k = Fly<LookLamper>(new Vector3(1, 0, 1), l => Wall(1, 500, 0.2f, 1000));
		Assert.Equal(0.9f, At(k).x, 3);
		Assert.Equal(2, At(k).z - At(k.CameraHolder.transform).z, 3);
	}

	[Fact]
	public void SpeedCapDeathAndWeb () {
		// With MaxSpeed 5, both lamper kinds end at 5 plus 1/2400, to five decimals.
		Assert.Equal(5 + 1 / 2400f, Fly<DefaultLamper>(Vector3.forward, l => l.MaxSpeed = 5).ForwardSpeed, 5);
		Assert.Equal(5 + 1 / 2400f, Fly<LookLamper>(Vector3.forward, l => l.MaxSpeed = 5).ForwardSpeed, 5);
		// Not alive: no movement at all and no distance counted.
		DefaultLamper d = Fly<DefaultLamper>(Vector3.right, l => gm.isAlive = false);
		Assert.Equal(Vector3.zero, At(d));
		Assert.Equal(0, gm.distance);
		// Caught in a web, the lamper and its camera holder stay at the origin and speed stays at
		// 5.
		LookLamper k = Fly<LookLamper>(Vector3.right, l => gm.caughtInWeb = true);
		Assert.Equal(Vector3.zero, At(k));
		Assert.Equal(Vector3.zero, At(k.CameraHolder.transform));
		Assert.Equal(5, k.ForwardSpeed);
		Assert.Equal(0, gm.distance);
	}

	/// <summary>
	/// Builds a MainCamera-tagged object, a LamperTarget at (tx, ty, 9) and a follower that follows
	/// on x and y, lets more adjust it, then runs half a second.
	/// </summary>
	static FollowPosition Chase (float tx, float ty, System.Action<FollowPosition> more = null) {
		FollowPosition f = null;
		TestWorld.Scene(() => {
			gm = Go("GM").AddComponent<GameManager>();
			Go("Cam").tag = "MainCamera";
			Go("Target", tx, ty, 9).tag = "LamperTarget";
			f = Go("Follower").AddComponent<FollowPosition>();
			f.x = f.y = true;
			if (more != null) more(f);
		});
		Host.Run(0.5f);
		return f;
	}

	[Fact]
	public void FollowPosition () {
		FollowPosition f = Chase(1, 0.5f);
		// x and y equal the (1, 0.5) direction scaled to length 0.5, that is 0.447 and 0.224, and
		// z has advanced 2.5.
		Assert.Equal(0.447f, At(f).x, 3);
		Assert.Equal(0.224f, At(f).y, 3);
		Assert.Equal(2.5f, At(f).z, 2);
		Assert.True(Quaternion.Angle(f.transform.rotation, Quaternion.Euler(-35, -90, 0)) < 25);
	}

	[Fact]
	public void FollowPositionClampsAndStops () {
		// With y following off, y stays at 0 even though the target is at y 1.
		FollowPosition f = Chase(3, 1, p => { p.y = false; p.moveYZSpeed = 10; });
		Assert.Equal(1.667f, At(f).x, 3);
		Assert.Equal(0, At(f).y);
		// In a web, the follower sits exactly at the target's x of 0.2 with no z progress, and
		// moveXSpeed still grows by 1/2400.
		f = Chase(0.2f, 0, p => { gm.caughtInWeb = true; p.moveXSpeed = 20; });
		Assert.Equal(new Vector3(0.2f, 0, 0), At(f));
		Assert.Equal(20 + 1 / 2400f, f.moveXSpeed, 5);
		// Not alive: the follower stays at the origin with identity rotation, and moveXSpeed reads
		// 5.
		f = Chase(1, 0, p => gm.isAlive = false);
		Assert.Equal(Vector3.zero, At(f));
		Assert.Equal(Quaternion.identity, f.transform.rotation);
		Assert.Equal(5, f.moveXSpeed);
	}

	/// <summary>
	/// Passes an event dictionary straight to InLogicEvent on the scene's Logic component.
	/// </summary>
	static void Raise (Dictionary<string, object> e) {
		Object.FindObjectOfType<Logic>().InLogicEvent(e);
	}

	static void Enter (string pipe) {
		Raise(new Dictionary<string, object> { { "Type", "Notification" }, { "Notification", "PipeEntered" }, { "Pipe", pipe } });
	}

	[Fact]
	public void ActiveInChosenPipe () {
		GameObject child = null, grandchild = null;
		TestWorld.Scene(() => {
			Go("Logic").AddComponent<LoadingLogic>();
			GameObject holder = Go("Holder");
			holder.AddComponent<ActiveInChosenPipe>().ChosenPipeTag = "Blue";
			child = Go("Child", 0, 0, 0, holder.transform);
			grandchild = Go("Grandchild", 0, 0, 0, child.transform);
		});
		Host.Frame();
		Enter("Red");
		Assert.False(child.activeSelf);
		// activeSelf is each object's own flag, so deactivating the child leaves the grandchild's
		// flag true.
		Assert.True(grandchild.activeSelf);
		// An event with no Type, and a notification other than PipeEntered, are both expected to
		// leave the child inactive.
		Raise(new Dictionary<string, object> { { "Pipe", "Blue" } });
		Raise(new Dictionary<string, object> { { "Type", "Notification" }, { "Notification", "Other" }, { "Pipe", "Blue" } });
		Assert.False(child.activeSelf);
		Enter("Blue");
		Assert.True(child.activeSelf);
	}

	[Fact]
	public void Pipes () {
		TestWorld.Fresh();
		Chunk c = Go("Pipe", 0, 0, 10).AddComponent<Chunk>();
		Transform t = c.transform;
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(-1, -1, -1), new Vector3(1, 1, 1) };
		mesh.RecalculateBounds();
		GameObject shape = Go("Shape", 0, 0, 0, t);
		shape.AddComponent<MeshFilter>().sharedMesh = mesh;
		shape.AddComponent<MeshRenderer>();
		// The mesh bounds run from -1 to 1, and a z scale of 2 around z 10 makes them span z 8 to
		// 12. That is the same as the entry marker (local -2) and the exit marker (local 2 inside
		// Group), so begin 8, end 12 and size 4 hold either way.
		shape.transform.localScale = new Vector3(1, 1, 2);
		// With no mesh filter, the stub gives this renderer point bounds at z 10, inside that
		// span.
		Go("Other", 0, 0, 0, t).AddComponent<MeshRenderer>();
		Go("In", 0, 0, -2, t).tag = "Entry";
		Go("Out", 0, 1, 2, Go("Group", 0, 0, 0, t).transform).tag = "Exit";
		GameObject spawns = Go("Spawns", 0, 0, 0, t);
		spawns.tag = "ObstacleSpawnPoint";
		GameObject a = Go("A", 0, 0, 0, spawns.transform), b = Go("B", 0, 0, 0, spawns.transform);
		Go("Deep", 0, 0, 0, a.transform);
		Assert.Equal(new Vector3(0, 0, 8), c.EntryPoint);
		Assert.Equal(new Vector3(0, 1, 12), c.ExitPoint);
		Assert.Equal(8, c.GetPipeBeginZPosition());
		Assert.Equal(12, c.GetPipeEndZPosition());
		Assert.Equal(4, c.GetPipeZSize());
		// The test expects one queued entry ahead of A and B, and none for Deep, which sits under
		// A.
		c.ObstacleSpawnPoints.Dequeue();
		Assert.Equal(new[] { a, b }, c.ObstacleSpawnPoints.ToArray());
	}
}
