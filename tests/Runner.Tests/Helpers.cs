using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the example does, on a fresh save folder and a fixed seed.</summary>
public abstract class GameTest
{
	protected string save = Path.Combine(Path.GetTempPath(), "runner-" + Guid.NewGuid().ToString("N"));

	protected void Launch(int seed = 1)
	{
		Game.Start(save, seed);
		Game.Step();
	}

	/// <summary>The menu's Play, then (first run) the rules screen's Go.</summary>
	protected void StartRun(int seed = 1)
	{
		Launch(seed);
		Game.Tap("stButPlay");
		Game.Step();
		if (Gui.rulesEnabled) Game.Tap("stButGo");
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
}
