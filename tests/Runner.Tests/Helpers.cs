using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the example does, on a fresh save folder and a fixed seed.</summary>
public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "runner-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;
	protected string save;

	protected GameTest()
	{
		save = Path.Combine(folder, "save");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	protected void Launch(int seed = 1)
	{
		Game.Start(save, seed);
		Game.Step();
	}

	/// <summary>The menu's Play, then (first run) the rules screen's Go; tutorialDone as if an earlier run had finished it.</summary>
	protected void StartRun(int seed = 1, bool tutorialDone = false)
	{
		Launch(seed);
		if (tutorialDone)
		{
			Save.SaveBool(GUIMenu.keyObuchenie, false);
			Save.SaveBool(GUIMenu.keyShowInstruction, false);
		}
		Game.Tap("stButPlay");
		if (Gui.rulesEnabled) Game.Tap("stButGo");
	}

	/// <summary>Plays the README's example script, line by line, from where the clock is up to the given second.</summary>
	protected static void FirstRun(float until, Action afterEachLine = null)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "example", "first-run.txt"))) dir = Path.GetDirectoryName(dir);
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "example", "first-run.txt")))
		{
			if (line.Length == 0 || !char.IsDigit(line[0])) continue;
			float at = float.Parse(line.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
			if (at < Game.time || at >= until) continue;
			Game.Play(new[] { line });
			if (afterEachLine != null) afterEachLine();
		}
	}

	protected static bool RunUntil(Func<bool> done, float seconds = 60)
	{
		for (float end = Game.time + seconds; Game.time < end; Game.Step())
			if (done()) return true;
		return done();
	}

	/// <summary>
	/// Runs on while n more tunnels are made, swiping the way each turning tunnel needs and keeping
	/// three lives, and returns them with the tags of what was placed in each.
	/// </summary>
	protected static List<(Tunnel tunnel, List<Transform> content)> RunTunnels(int n)
	{
		var made = new List<(Tunnel, List<Transform>)>();
		Tunnel last = Tunnels.lastTunnel;
		while (made.Count < n)
		{
			int type = Tunnels.lastTunnel.typeTunnel;
			if (Vector3.Distance(Player.transform.position, Tunnels.lastTunnel.position) < 5 && type > 0)
			{
				Player.swipeLeft = type == 2;
				Player.swipeRight = type != 2;
			}
			Bonuses.kollive = 3;
			Game.Step();
			Assert.False(Player.deadEnabled);
			if (ReferenceEquals(last, Tunnels.lastTunnel)) continue;
			last = Tunnels.lastTunnel;
			made.Add((last, last.tekTunnel.GetComponentsInChildren<Collider>().Select(c => c.transform).ToList()));
		}
		return made;
	}

	/// <summary>A copy of the Bonuse asset with that tag, ahead of the runner (heading 0) and to its side.</summary>
	protected static GameObject Put(string tag, float ahead, float side = 0)
	{
		var prefab = Resources.LoadAll("Bonuse").Cast<GameObject>().First(g => g.tag == tag);
		Vector3 p = Player.transform.position;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(p.x + side, 0, p.z + ahead), Quaternion.identity);
	}

	protected static T Get<T>(string tag) where T : Component
	{
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}

	protected static GUIGame Gui { get { return Get<GUIGame>("Controller"); } }
	protected static CreateAndAnimeTunel Tunnels { get { return Get<CreateAndAnimeTunel>("Controller"); } }
	protected static UpravleniePlayer Player { get { return Game.Player(); } }
	protected static vzaimodeistvieSBonuse Bonuses { get { return Get<vzaimodeistvieSBonuse>("ObjPlayer"); } }

	protected static bool Drew(string what)
	{
		return GUI.drawn.Exists(d => d.style == what || d.text == what);
	}

	protected static string Label(string style)
	{
		return GUI.drawn.Last(d => d.style == style).text;
	}
}
