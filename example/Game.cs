// The host's part, doing what Unity does for the game: it registers the scenes, sets offline mode (local play is what
// the menu offers), loads the menu and takes typed commands as a player's keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Set by the first Start, so later calls don't register the scenes again or add a second
	/// LevelLoaded handler that would print each level name twice.
	/// </summary>
	static bool registered;

	public static void Start()
	{
		if (!registered)
		{
			Scenes.Register();
			Engine.LevelLoaded += name => Console.WriteLine("level " + name);
			registered = true;
		}
		// Set on every Start, so a Start after the online command, which clears offline mode when
		// it joins the room, goes back to local play.
		PhotonNetwork.offlineMode = true;
		Application.LoadLevel("menu");
		Engine.Frame();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>
	/// Joins names from the root down with slashes, so Level1 under Menu gives Menu/Level1.
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	public static void Command(string line)
	{
		// A null separator array splits on any whitespace and drops empty entries, so "  tap
		// Jump " gives tap and Jump.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "press": Input.Press(arg); break;
			case "release": Input.Release(arg); break;
			// The key is down for exactly one frame.
			case "tap":
				Input.Press(arg);
				Engine.Frame();
				Input.Release(arg);
				break;
			case "axis":
				float value;
				// The invariant culture reads "axis Horizontal -0.5" with a dot as the decimal
				// point, whatever the system's locale.
				if (w.Length > 2 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) Input.SetAxis(arg, value);
				else Console.WriteLine("usage: axis NAME VALUE");
				break;
			case "wait":
				int frames;
				if (int.TryParse(arg, out frames)) Wait(frames);
				else Console.WriteLine("usage: wait N");
				break;
			case "show":
				// Matches any part of the full path, so with no argument every object is listed.
				foreach (GameObject go in Engine.Scene().Where(g => Path(g.transform).Contains(arg)))
				{
					Text text = go.GetComponent<Text>();
					Console.WriteLine(Path(go.transform) + " " + (Vector2)go.transform.position + (text == null ? "" : " \"" + text.text + "\""));
				}
				break;
			case "volume":
				GameObject slider = GameObject.Find("GameVolume");
				if (slider == null) Console.WriteLine("no volume slider in this level");
				else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) slider.GetComponent<GameVolume>().changeVolume(value);
				else Console.WriteLine("usage: volume V");
				break;
			case "toggle":
				switch (arg)
				{
					case "p1controller": SceneManager.SetPlayer1Controller(); break;
					case "p2controller": SceneManager.SetPlayer2Controller(); break;
					case "p1duelaim": SceneManager.SetPlayer1DuelAim(); break;
					case "p2duelaim": SceneManager.SetPlayer2DuelAim(); break;
					default: Console.WriteLine("no such option: " + arg); break;
				}
				break;
			case "online":
				PhotonNetwork.JoinRoomAsMaster();
				PhotonNetwork.SecondPlayerJoins();
				// The room and its second player exist before the level loads, and mainOnline is
				// built by the same code as the first stage.
				Application.LoadLevel("mainOnline");
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}
}
