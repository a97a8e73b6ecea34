// The host's part that Unity would do, and no more: builds the scenes "Menu" and "Minerun" from
// the game's classes, with blank placeholders for missing art, runs the frame loop and feeds the
// input of a script. The tests drive the game through the same calls.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
	/// <summary>Seconds of real time since the start.</summary>
	public static float time;
	static readonly string[] bonuse = { "Coin", "Speed", "Heart", "Shield", "Telejka", "Spider", "Iama", "Magnit", "Coin2", "Wall", "Wall", "Wall2", "Kristal" };

	/// <summary>A new start of the program on the save folder, at the menu.</summary>
	public static void Start(string saveFolder, int seed = 1)
	{
		Engine.Reset();
		UnityEngine.Random.seed = seed;
		PlayerPrefs.Open(saveFolder);
		time = 0;
		for (int i = 0; i < 12; i++) Resources.Add("Tunnels", new GameObject("Tunnel" + i));
		foreach (string name in bonuse)
		{
			var g = (GameObject)Resources.Add("Bonuse", new GameObject(name) { tag = name });
			g.AddComponent<Collider>();
			if (name == "Shield") g.AddComponent<VrashenieShield>();
		}
		Resources.Add("Skins/miner", new Texture2D(100, 100) { name = "miner" });
		Engine.levels["Menu"] = () => Add<GUIMenu>(Obj("Menu", null));
		Engine.levels["Minerun"] = BuildMinerun;
		Engine.LoadLevel("Menu");
	}

	static void BuildMinerun()
	{
		GameObject controller = Obj("Controller", null);
		controller.AddComponent<AudioSource>().Play();
		CreateAndAnimeTunel tunel = Add<CreateAndAnimeTunel>(controller);
		Add<GUIGame>(controller);
		Add<Magazin>(controller);
		GameObject player = Obj("Player", null);
		player.AddComponent<AudioSource>();
		Add<UpravleniePlayer>(player).speedPlayer = 12;
		GameObject objPlayer = Obj("ObjPlayer", player);
		objPlayer.AddComponent<AudioSource>();
		objPlayer.AddComponent<Collider>();
		objPlayer.AddComponent<Animation>();
		Add<vzaimodeistvieSBonuse>(objPlayer);
		Obj("BodyPlayer", objPlayer).AddComponent<Renderer>();
		Obj("prefabShield", objPlayer);
		Obj("MainCamera", player);
		GameObject magnit = Obj("MagnitPrefab", player);
		magnit.AddComponent<Collider>().radius = 5;
		Add<magnitBonuse>(magnit);
		Obj("ParticleSmoke", player).AddComponent<ParticleSystem>();
		Obj("Arca", null);
		Obj("Arca2", null);
		tunel.playerPrefab = player;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		var g = new GameObject(name) { tag = name };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>Adds a script and gives each public art field left empty a blank placeholder named after it.</summary>
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
		{
			var blank = new Texture2D(100, 100) { name = f.Name };
			if (f.FieldType == typeof(Texture)) f.SetValue(c, blank);
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(UnityEngine.Object)) f.SetValue(c, Resources.Add("Blank", new GameObject(f.Name)));
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name, normal = { background = blank } });
		}
		return c;
	}

	public static void Step()
	{
		Engine.Step();
		time += Engine.step;
		Input.touches = new Touch[0];
		Input.backKeyDown = false;
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.step); i > 0; i--) Step();
	}

	public static UpravleniePlayer Player()
	{
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		return p == null ? null : p.GetComponent<UpravleniePlayer>();
	}

	public static void Tilt(float x)
	{
		Input.acceleration = new Vector3(x, 0, 0);
	}

	static void Touch(Vector2 from, Vector2 to)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = from } };
		Step();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = to } };
		Step();
		Step();
	}

	/// <summary>A touch moving 100 px: up, down, left or right (three steps: down, up and the frame after).</summary>
	public static void Swipe(string direction)
	{
		var from = new Vector2(Screen.width / 2, Screen.height / 2);
		int dx = direction == "right" ? 100 : direction == "left" ? -100 : 0;
		int dy = direction == "up" ? 100 : direction == "down" ? -100 : 0;
		Touch(from, new Vector2(from.x + dx, from.y + dy));
	}

	/// <summary>A touch at the centre of the control last drawn with that style.</summary>
	public static void Tap(string style)
	{
		GUI.Drawn d = GUI.drawn.LastOrDefault(x => x.style == style && (x.kind == "button" || x.kind == "toggle"));
		if (d == null) throw new InvalidOperationException("no control drawn with style " + style);
		var p = new Vector2(d.rect.x + d.rect.width / 2, Screen.height - (d.rect.y + d.rect.height / 2));
		Touch(p, p);
	}

	public static void Back()
	{
		Input.backKeyDown = true;
		Step();
	}

	/// <summary>The time, the scene, the player, all that GUI drew in the last frame and the sounds since the last show.</summary>
	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "[{0:0.00} s] {1}", time, Application.loadedLevelName);
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		if (p != null) s.AppendFormat(" player {0} heading {1:0}", p.transform.position, p.transform.eulerAngles.y);
		s.AppendLine();
		foreach (GUI.Drawn d in GUI.drawn)
			s.AppendLine("  " + d.kind + " " + d.style + (d.text == null ? "" : " \"" + d.text.Replace("\n", "\\n") + "\""));
		s.AppendLine("  sounds: " + string.Join(", ", Engine.sounds));
		Engine.sounds.Clear();
		return s.ToString();
	}

	/// <summary>Plays lines of "SECONDS ACTION [ARG]": tilt X, swipe DIR, tap STYLE, back, show, end.</summary>
	public static void Play(string[] lines)
	{
		foreach (string line in lines)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 2 || w[0].StartsWith("#")) continue;
			float at = float.Parse(w[0], CultureInfo.InvariantCulture);
			while (time < at - 0.001f) Step();
			switch (w[1])
			{
				case "tilt": Tilt(float.Parse(w[2], CultureInfo.InvariantCulture)); break;
				case "swipe": Swipe(w[2]); break;
				case "tap": Tap(w[2]); break;
				case "back": Back(); break;
				case "show": Console.Write(Show()); break;
				case "end": return;
			}
		}
	}
}
