/*
 * Check DeLogger's console, in-memory and file output and its tag filters, then several small
 * scripts: a persistent object, prefab loading, render queues, sprite syncing, item equipping and
 * the quit message. DeLogger is configured through its underscore fields in the scene builder and
 * then driven through static members. Console output is captured by swapping Console.Out, and log
 * files are read back from its LogPath.
 */
using System;
using System.IO;
using System.Linq;
using DL;
using UnityEngine;
using Xunit;
using D = DL.DeLogger;

public class LoggingAndSmallScriptsTests {
	static void Start (Action<D> set) {
		TestWorld.Scene(() => set(new GameObject("DeLogger").AddComponent<D>()));
		// Cleared after the scene is built so the assertions see only messages the test itself
		// logs.
		D.content = "";
	}

	static string Out (Action a) {
		TextWriter was = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try {
			a();
		} finally {
			Console.SetOut(was);
		}
		// Carriage returns are dropped so the expected strings can use \n alone.
		return w.ToString().Replace("\r", "");
	}

	static string Read (string name) {
		string path = D.LogPath + "/" + name + ".txt";
		return File.Exists(path) ? File.ReadAllText(path) : null;
	}

	[Fact]
	public void DeLogger () {
		Start(d => {
			d._DisplayDebugBox = d._LogDebug = d._DebugLog = true;
			d._interval = LoggingInterval.Daily;
			d._SeparationLogList = new[] { "JobNet" };
		});
		string o = Out(() => {
			D.Debug("hello", "UI");
			D.Log("sent", "JobNet");
		});
		// Daily file names carry the current date in yyyyMMMMdd form.
		string day = DateTime.Now.ToString("yyyyMMMMdd");
		Assert.StartsWith("UI: hello\n", o);
		// The console gets only the plain tagged debug line, while content also records the JobNet
		// log with a LOG: prefix and a time token.
		Assert.Matches(@"^UI: hello\nLOG: \S+\| JobNet: sent\n$", D.content);
		Assert.Matches(@"^\S+\| DEBUG: UI: hello\n$", Read("Log" + day));
		// The debug line goes to the main file marked DEBUG, and the separated JobNet tag to its
		// own file.
		Assert.Matches(@"^\S+\| JobNet: sent\n$", Read("LogJobNet" + day));
		Assert.DoesNotContain("DEBUG", o);
	}

	[Fact]
	public void DebugFilters () {
		Start(d => {
			d._UseSensoredDebugList = true;
			d._SensoredDebugList = new[] { "FiltOk" };
			d._EnableUntaggedDebugInfo = false;
		});
		// FiltNo is added to the list switched off, and FiltOther is not in it at all.
		D.AddDebugList("FiltNo", false);
		Action all = () => {
			D.Debug("a", "FiltOk");
			D.Debug("b", "FiltNo");
			D.Debug("c", "FiltOther");
			D.Debug("d");
		};
		// With the list on and untagged info off, only the listed, enabled tag prints.
		Assert.Equal("FiltOk: a\n", Out(all));
		D.EnableUntaggedDebugInfo = true;
		Assert.Equal("FiltOk: a\nd\n", Out(all));
		D.UseSensoredDebugList = false;
		// With the list off, every tagged line prints, FiltNo included.
		Assert.Equal("FiltOk: a\nFiltNo: b\nFiltOther: c\nd\n", Out(all));
	}

	[Fact]
	public void LogFileNames () {
		Start(d => d._SeparationLogList = new[] { "FileSep" });
		string[] formats = { "yyyy", "yyyyMMMM", "yyyyMMMMdd", "yyyyMMMMddHH" };
		string[] names = new string[8];
		// Interval values 0 to 3 are expected to name files by year, month, day and hour, each
		// with a separate-tag file and a main file.
		for (int i = 0; i < 4; i++) {
			D.Interval = (LoggingInterval)i;
			D.Log("m", "FileSep");
			D.Log("n", "FileOther");
			string date = DateTime.Now.ToString(formats[i]);
			Assert.EndsWith("FileSep: m\n", Read(names[2 * i] = "LogFileSep" + date));
			Assert.EndsWith("FileOther: n\n", Read(names[2 * i + 1] = "Log" + date));
		}
		D.EnableLog = false;
		// With logging off, FileOff writes nothing, so the folder holds exactly the eight names
		// collected above.
		D.Log("x", "FileOff");
		Assert.Equal(names.OrderBy(n => n), Directory.GetFiles(D.LogPath).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
	}

	[Fact]
	public void SmallScripts () {
		string keep = "Keep" + Path.GetRandomFileName();
		Material shared = new Material();
		Sprite a = new Sprite(), b = new Sprite();
		MeshRenderer mr = null;
		SpriteRenderer sr = null;
		UI2DSprite ui = null;
		GameObject hero = null;
		TestWorld.Scene(() => {
			new GameObject(keep).AddComponent<Indestructible>();
			new GameObject("Loader").AddComponent<LoadPrefab>().prefabs = new[] { Host.Prefab(null, () => new GameObject("Bullet")) };
			new GameObject("Start").AddComponent<OnStart>();
			GameObject q = new GameObject("Queue");
			mr = q.AddComponent<MeshRenderer>();
			mr.sharedMaterial = shared;
			q.AddComponent<SetRenderQueue>().renderQueue = 3100;
			GameObject s = new GameObject("Sprite");
			ui = s.AddComponent<UI2DSprite>();
			sr = s.AddComponent<SpriteRenderer>();
			sr.sprite = a;
			s.AddComponent<SyncSpriteRenderer>();
			new GameObject("Db").AddComponent<InvDatabase>().items.Add(new InvBaseItem { id16 = 7 });
			hero = new GameObject("Hero");
			hero.AddComponent<EquipItems>().itemIDs = new[] { 7, 99 };
		});
		// The renderer must now hold a material other than shared, so 3100 lands on its copy and
		// the shared asset keeps 0.
		Assert.Equal(3100, mr.sharedMaterial.renderQueue);
		Assert.Equal(0, shared.renderQueue);
		string o = Out(Host.Frame);
		Assert.Matches(@"(?m)^Test: [\d.]+$", o);
		// Item 7 exists in the database and is equipped; 99 is reported as unknown, and EquipItems
		// is gone after the frame.
		Assert.Contains("Can't resolve the item ID of 99", o);
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Assert.Equal(7, hero.GetComponent<InvEquipment>().equippedItems.Single().baseItemID);
		Assert.Null(hero.GetComponent<EquipItems>());
		Host.Frame();
		Assert.Same(a, ui.sprite2D);
		sr.sprite = b;
		// Two frames at 60 per second after the swap, the UI sprite follows the renderer's new
		// sprite.
		Host.Run(2 / 60f);
		Assert.Same(b, ui.sprite2D);

		Indestructible first = GameObject.FindObjectOfType<Indestructible>();
		Application.LoadLevel("Test");
		Host.Run(2 / 60f);
		// After reloading Test, exactly one Indestructible remains, and it is the original object.
		Assert.Same(first, GameObject.FindObjectsOfType<Indestructible>().Single());
	}

	[Fact]
	public void QuitMessage () {
		GameObject quit = null;
		TestWorld.Scene(() => {
			new GameObject("GameManager").AddComponent<GameManager>();
			quit = new GameObject("Quit");
			quit.AddComponent<OverwriteAndDisableOnStart>();
		});
		Host.Frame();
		Assert.False(quit.activeSelf);
		Assert.Same(quit, GameManager.instance.QuitMessageHolder);
		quit.SetActive(true);
		// Reactivated, the quit message stays up for at least 1.4 seconds and is hidden again by
		// 1.6.
		Host.Run(1.4f);
		Assert.True(quit.activeSelf);
		Host.Run(0.2f);
		Assert.False(quit.activeSelf);
	}
}
