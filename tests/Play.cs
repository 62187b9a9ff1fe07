using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's game as a new process would, and drives it with its commands.
static class Play
{
	public static void NewGame()
	{
		// Settings go to a temp file, so a test's volume never lands in the user's own prefs file.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "brawler-tests-playerprefs.txt");
		// These statics outlive scene loads, so one test's values would leak into the next without
		// this reset.
		scrScore.Player1Score = scrScore.Player2Score = 0;
		ChooseLevel.Controller = false;
		SceneManager.player1DuelAim = SceneManager.player2DuelAim = false;
		Time.timeScale = 1;
		PhotonNetwork.playersElsewhere = 0;
		Game.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Game.Command(c);
	}

	// Stage 1 after the countdown, the players in.
	public static void Match(string start = "tap Space")
	{
		NewGame();
		Do(start, "wait 250");
	}

	// Runs frames until done, for at most the given number.
	public static void Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Game.Wait(1);
		// Asserting after the loop makes a timeout fail the test instead of letting it go on.
		Assert.True(done());
	}

	public static int Count(string name) { return Engine.Scene().Count(g => g.name == name); }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
	public static Vector3 At(string name) { return Find(name).transform.position; }
	public static PlayerMovement Mover(string name) { return Find(name).GetComponent<PlayerMovement>(); }
	public static void Put(string name, float x, float y) { Find(name).transform.position = new Vector3(x, y, 0); }
}
