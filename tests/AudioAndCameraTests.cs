using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Trigger = SoundGeneratingObject.SoundTrigger;

public class AudioAndCameraTests {
	static Transform At (string name, float x, float y, float z) {
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	static T Add<T> (string name, float x = 0, float y = 0, float z = 0) where T : Component { return At(name, x, y, z).gameObject.AddComponent<T>(); }

	/// <summary>
	/// 44100 samples at 44100 Hz make a one-second mono clip, so the stub source reaches its end
	/// after one second of ticks unless it loops.
	/// </summary>
	static AudioClip Clip () { return AudioClip.Create("c", 44100, 1, 44100, false); }

	/// <summary>
	/// Both triggers are named hit, so the tests see which of two same-named triggers PlaySound
	/// uses; SoundAndMusicRules expects the second one's clip.
	/// </summary>
	static SoundGeneratingObject Sounds (AudioClip a, AudioClip b) {
		SoundGeneratingObject s = Add<SoundGeneratingObject>("s");
		s.SoundTriggers = new[] { new Trigger { TriggerName = "hit", clip = a }, new Trigger { TriggerName = "hit", clip = b } };
		return s;
	}

	/// <summary>
	/// Builds the AudioManager plus a looping menu-music source; the MenuMusicPlayer goes on the
	/// source's own object, which the tests then reach through music.audio.
	/// </summary>
	static MenuMusicPlayer Music () {
		Add<AudioManager>("am");
		AudioSource source = Add<AudioSource>("music");
		source.clip = Clip();
		source.loop = true;
		return source.gameObject.AddComponent<MenuMusicPlayer>();
	}

	[Fact]
	public void Audio () {
		AudioClip a = Clip(), b = Clip();
		SoundGeneratingObject s = null;
		MenuMusicPlayer music = null;
		TestWorld.Scene(() => {
			SoundManager m = Add<SoundManager>("sm");
			// Both sound slots share one object, and the assertion after the first second expects
			// the static deadSound to be that object, named coin.
			m.coinSound = m.deadPlayer = Add<AudioSource>("coin").gameObject;
			s = Sounds(a, a);
			music = Music();
		});
		Host.Level("Other", () => { });
		Host.Run(1);
		s.PlaySound("hit");
		Assert.True(s.audio.oneShots[0] == a && SoundManager.deadSound.name == "coin");
		Assert.True(music.audio.isPlaying);
		// One second in, the menu music is expected to be neither at full volume nor near silence.
		Assert.InRange(music.audio.volume, 0.1f, 0.9f);
		AudioManager.instance.SwitchSongs(a);
		Host.Run(4);
		AudioManager.instance.SwitchSongs(b, 0.8f);
		// Clip1 and Clip2 are looked up only after both SwitchSongs calls, which are expected to
		// have created them.
		AudioSource c1 = GameObject.Find("Clip1").audio, c2 = GameObject.Find("Clip2").audio;
		Application.LoadLevel("Other");
		Host.Run(0.5f);
		// Half a second after the level change, both sources are still above 0.1, so both songs
		// sound at once during the switch.
		Assert.True(c1.volume > 0.1f && c2.volume > 0.1f);
		Host.Run(1.5f);
		// Two seconds on, Clip1 plays the newer song b and Clip2 the older a, and the menu player
		// no longer exists after the level change.
		Assert.True(c1.isPlaying && c2.isPlaying && c1.clip == b && c2.clip == a && music == null);
		// b settles at the 0.8 passed to SwitchSongs, and a at 0.
		Assert.Equal(new[] { 0.8f, 0 }, new[] { c1.volume, c2.volume });
	}

	[Fact]
	public void SoundAndMusicRules () {
		SoundGeneratingObject s = null;
		MenuMusicPlayer music = null;
		AudioClip b = Clip();
		TestWorld.Scene(() => {
			s = Sounds(Clip(), b);
			// Only the first run of this builder makes a player; if the scene is built again the
			// same one is kept, so the final check reads the original source.
			music = music ?? Music();
		});
		Host.Frame();
		// An unknown name with true passed is expected to play nothing and not throw; without it,
		// the same name throws KeyNotFoundException below.
		s.PlaySound("miss", true);
		s.PlaySound("hit");
		// Only the later hit trigger's clip b is recorded, not the first trigger's fresh clip.
		Assert.Equal(new[] { b }, s.audio.oneShots);
		Assert.Throws<KeyNotFoundException>(() => s.PlaySound("miss"));
		Host.Run(4);
		Application.LoadLevel("Test");
		Host.Run(2);
		// After reloading Test and two more seconds, the kept menu music is expected back at full
		// volume 1.
		Assert.Equal(1, music.audio.volume);
	}

	/// <summary>
	/// Sets the screen to width by 1000 and adds a 90° main camera at the origin and a UIViewport
	/// whose camera is returned. It optionally adds two corner markers 10 units ahead, and a
	/// downward-looking camera at z 2 driven by CameraFOVModifier.
	/// </summary>
	static Camera Rig (bool corners, int width) {
		Host.SetScreen(width, 1000);
		Add<Camera>("main").fieldOfView = 90;
		GameObject.Find("main").tag = "MainCamera";
		UIViewport v = Add<UIViewport>("ui");
		v.fullSize = 2;
		if (corners) {
			// With a 1000 by 1000 screen and a 90° field of view, the stub projects top-left (-6,
			// 4, 10) to viewport (0.2, 0.7) and bottom-right (2, -2, 10) to (0.6, 0.4). That
			// matches the expected rect x 0.2, y 0.4 and height 0.3, and orthographicSize 0.6 is
			// fullSize 2 times that height.
			v.topLeft = At("tl", -6, 4, 10);
			v.bottomRight = At("br", 2, -2, 10);
		}
		Add<Camera>("fov", 2).transform.rotation = Quaternion.Euler(90, 0, 0);
		GameObject.Find("fov").AddComponent<CameraFOVModifier>().ProjectionPlaneDistance = 10;
		return v.camera;
	}

	/// <summary>
	/// Builds a JayCombatCamera with separate left and right cameras; passive and basic set its two
	/// mode flags.
	/// </summary>
	static JayCombatCamera Head (bool passive, bool basic) {
		JayCombatCamera h = Add<JayCombatCamera>("head");
		h.Passive = passive;
		h.Basic = basic;
		h.cameraleft = Add<Camera>("l");
		h.cameraright = Add<Camera>("r");
		return h;
	}

	/// <summary>
	/// Turns the view by 30° about y, runs nine seconds and checks the FOV camera's field of view
	/// against times that fixed angle; the rule test expects twice the angle the full rig gives.
	/// </summary>
	static Camera Fov (float times) {
		Program.Turn(Quaternion.Euler(0, 30, 0));
		Host.Run(9);
		Camera c = GameObject.Find("fov").camera;
		Assert.Equal(times * Mathf.Rad2Deg * Mathf.Atan(20 / Mathf.Sqrt(174)), c.fieldOfView, 0.01);
		return c;
	}

	/// <summary>
	/// True when the head's local rotation is within 0.1° of the 30° turn that Fov applies.
	/// </summary>
	static bool Turned (JayCombatCamera h) { return Quaternion.Angle(Quaternion.Euler(0, 30, 0), h.transform.localRotation) < 0.1f; }

	/// <summary>
	/// Compares only the first want.Length values of got, each to within 0.01.
	/// </summary>
	static void Near (float[] want, params float[] got) {
		for (int i = 0; i < want.Length; i++) Assert.Equal(want[i], got[i], 0.01);
	}

	[Fact]
	public void Cameras () {
		Camera ui = null;
		JayCombatCamera head = null;
		Transform orbit = null;
		TestWorld.Scene(() => {
			ui = Rig(true, 1000);
			head = Head(false, false);
			Add<CameraOrientationAdjustor>("reset").transform.rotation = Quaternion.Euler(10, 20, 30);
			orbit = Add<PlaygroundAutoRotate>("orbit", 10).transform;
		});
		Matrix4x4 p = Fov(1).projectionMatrix, l = head.cameraleft.projectionMatrix, r = head.cameraright.projectionMatrix;
		// In order: FOV camera p[0,0], p[0,2] and p[1,1], left p[0,0], left and right p[1,1], then
		// the orbit object's x and z. The orbit object, started 10 along x, is expected at x 0, z
		// -10 after nine seconds, a quarter turn about the vertical axis.
		Near(new[] { 2, -0.4f, 2, 1, 0.5f, 0.5f, 0, -10 }, p[0, 0], p[0, 2], p[1, 1], l[0, 0], l[1, 1], r[1, 1], orbit.position.x, orbit.position.z);
		// A head that is neither passive nor basic follows the turn, and the reset object is
		// expected back at identity despite starting at (10, 20, 30).
		Assert.True(Turned(head) && GameObject.Find("reset").transform.rotation == Quaternion.identity);
		Near(new[] { 0.2f, 0.4f, 0.3f, 0.6f }, ui.rect.x, ui.rect.y, ui.rect.height, ui.orthographicSize);
	}

	[Fact]
	public void CameraRules () {
		Camera ui = null;
		JayCombatCamera passive = null, basic = null;
		TestWorld.Scene(() => {
			ui = Rig(false, 500);
			passive = Head(true, false);
			basic = Head(false, true);
		});
		Fov(2);
		// A passive head ignores the turn, while a basic head follows it.
		Assert.True(!Turned(passive) && Turned(basic));
		// The basic head's left camera keeps the stub default projection: 1/tan(30°) = √3 for the
		// default 60° field of view. With no corner markers, the UI camera keeps orthographicSize
		// 5 and full height 1.
		Near(new[] { Mathf.Sqrt(3), 5, 1 }, basic.cameraleft.projectionMatrix[1, 1], ui.orthographicSize, ui.rect.height);
	}

	/// <summary>
	/// Builds a counter at (0, 50, 0) with a unit BoxCollider on layer 5, a Text child and a view
	/// camera ten units behind it, plus a separate mesh ten units ahead. It then clicks at the
	/// given screen point and runs one frame.
	/// </summary>
	static Text Counter (Vector3 click, params Vector3[] vertices) {
		Text t = null;
		TestWorld.Scene(() => {
			Add<Camera>("c");
			Add<Camera>("c");
			// global:: is needed because inside this class the name CalculateVerticiesOnClick also
			// refers to the test method below.
			global::CalculateVerticiesOnClick v = Add<global::CalculateVerticiesOnClick>("counter", 0, 50, 0);
			v.camera = Add<Camera>("view", 0, 50, -10);
			v.gameObject.AddComponent<BoxCollider>();
			v.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
			v.gameObject.layer = 5;
			t = Add<Text>("t");
			t.transform.parent = v.transform;
			Add<MeshFilter>("mesh", 0, 50, 10).sharedMesh = new Mesh { vertices = vertices };
		});
		Host.Click(click);
		Host.Frame();
		return t;
	}

	[Fact]
	public void CalculateVerticiesOnClick () {
		Text t = Counter(new Vector3(640, 360, 0), Vector3.zero, Vector3.right, Vector3.up);
		Assert.Equal("Total: 3Visible: 3", t.Content);
		GameObject.Find("mesh").transform.localScale = Vector3.one * 100;
		Host.Key(KeyCode.Space, true);
		Host.Frame();
		// Scaled by 100, the mesh object's vertices move to (0, 50, 10), (100, 50, 10) and (0,
		// 150, 10). Twenty units from the view camera, the default 60° field of view spans only
		// about 11.5 units above and below centre, so just the first stays visible.
		Assert.Equal("Total: 3Visible: 1", t.Content);
	}

	[Fact]
	public void VertexCountRules () {
		// A click at the screen corner misses the counter, so no text appears until Space triggers
		// a count. The two vertices 100 units to the side and below lie outside the view, leaving
		// 2 of 4 visible.
		Text t = Counter(Vector3.zero, Vector3.zero, Vector3.one, new Vector3(100, 0, 0), new Vector3(0, -100, 0));
		Assert.Empty(t.Content);
		Host.Key(KeyCode.Space, true);
		Host.Frame();
		Assert.Equal("Total: 4Visible: 2", t.Content);
	}

	/// <summary>
	/// A mesh filter at (1, 2, 3), turned 30° about y with non-uniform scale (2, 3, 0.5), whose
	/// MeshCollider shares the filter's mesh asset.
	/// </summary>
	static MeshFilter Scaled () {
		MeshFilter f = Add<MeshFilter>("box", 1, 2, 3);
		f.transform.rotation = Quaternion.Euler(0, 30, 0);
		f.transform.localScale = new Vector3(2, 3, 0.5f);
		f.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one, new Vector3(1, -2, 3) } };
		f.gameObject.AddComponent<MeshCollider>().sharedMesh = f.sharedMesh;
		return f;
	}

	static Mesh Collider (MeshFilter f) { return f.GetComponent<MeshCollider>().sharedMesh; }

	[Fact]
	public void NonUniformScaleFix () {
		MeshFilter f = Scaled();
		Mesh asset = f.sharedMesh;
		// World positions are taken before the fix so the fixed meshes can be checked against
		// them.
		Vector3[] local = asset.vertices, world = System.Array.ConvertAll(local, f.transform.TransformPoint);
		global::NonUniformScaleFix.FixScale(new[] { f.gameObject }, true, true);
		Assert.Equal(Vector3.one, f.transform.localScale);
		// The shared asset's own vertices must be unchanged, so the rebaked vertices have to live
		// in other meshes.
		Assert.Equal(local, asset.vertices);
		foreach (Mesh m in new[] { f.mesh, Collider(f) }) {
			// Both the filter's mesh and the collider's mesh must map back to the original world
			// points within 0.001 under the now unit scale.
			for (int i = 0; i < 3; i++) Assert.True(Vector3.Distance(world[i], f.transform.TransformPoint(m.vertices[i])) < 1e-3f);
		}
	}

	[Fact]
	public void ScaleFixFlags () {
		MeshFilter f = Scaled(), g = Scaled();
		Mesh asset = g.sharedMesh;
		Vector3[] local = asset.vertices;
		global::NonUniformScaleFix.FixScale(f.gameObject, false, true);
		global::NonUniformScaleFix.FixScale(g.gameObject, true, false);
		// With the first flag off, the render mesh keeps its local vertices while the collider
		// mesh is rebaked; with the second flag off, the collider still holds the very asset it
		// started with.
		Assert.Equal(local, f.mesh.vertices);
		Assert.NotEqual(local, Collider(f).vertices);
		Assert.Same(asset, Collider(g));
	}

	[Fact]
	public void Md5Sum () {
		// Expects the standard lowercase hex MD5 digest of "abc".
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
	}
}
