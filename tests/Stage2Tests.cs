/*
 * Drives the game through scripted input to check stage two: that the menu loads it, that a
 * punched switch starts one of its four traps, that each trap kills and scores, the laser aim,
 * volume saving and duel aiming. Each test first resets with Play.NewGame, and the helper Stage2
 * then picks the second menu entry and checks that the level loaded. Running reads the state of
 * every trap: public flags for the lifts and a private field, read by reflection, for the other
 * three.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Stage2Tests
{
	static GameObject Controller() { return Play.Find("GameController"); }
	static Elevator Lift(string name) { return Play.Find(name).GetComponent<Elevator>(); }
	static bool Active(Component trap)
	{
		// Reads a private instance field named "active" by reflection, so each component passed in
		// must declare a non-public bool field with exactly that name.
		return (bool)trap.GetType().GetField("active", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trap);
	}
	static float Angle(string aim)
	{
		Transform t = Play.Find("GameController/" + aim).transform;
		// Gives the heading of the transform's right vector in degrees, from -180 to 180; for
		// example, right = (0, -1) gives Atan2(-1, 0) = -90.
		return Mathf.Atan2(t.right.y, t.right.x) * Mathf.Rad2Deg;
	}

	static void Stage2()
	{
		Play.NewGame();
		Play.Do("tap DownArrow", "tap Space", "wait 250");
		Assert.Equal("stage2", Application.loadedLevelName);
	}

	// Which of the four traps run: elevators, drones, rednecks, lamps.
	static bool[] Running()
	{
		GameObject gc = Controller();
		// The elevator trap counts as running only when both lifts report trapActive.
		return new[] { Lift("ElevatorR").trapActive && Lift("ElevatorL").trapActive, Active(gc.GetComponent<DroneTrap>()),
			Active(gc.GetComponent<Redneck>()), Active(gc.GetComponent<LampTrap>()) };
	}

	[Fact]
	public void Stage2_TheMenuLoadsIt_AndAPunchedSwitchScores1AndStartsATrap()
	{
		Stage2();
		// Player 1 walks left for 75 waits and then punches with Keypad2. The switch must leave
		// the position (0, -2.6, 0), and exactly one trap flag may be true.
		Play.Do("press LeftArrow", "wait 75", "release LeftArrow", "tap Keypad2", "wait 10");
		Assert.Equal("1", Play.Text("Canvas/P1ScoreCtrl"));
		Assert.NotEqual(new Vector3(0, -2.6f, 0), Play.At("Switch2"));
		Assert.Equal(1, Running().Count(r => r));

		Play.NewGame();
		// The Start_1 entry must also load stage2 and set ChooseLevel.Controller.
		Play.Do("tap DownArrow", "tap Start_1", "wait 1");
		Assert.Equal("stage2", Application.loadedLevelName);
		Assert.True(ChooseLevel.Controller);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void Stage2Traps_EachKillsThePlayerInIt_GivesTheOther3_AndAllStop(int trap)
	{
		Stage2();
		GameObject gc = Controller();
		// By default Player2 is the victim and Player 1's score is checked. Only the redneck case
		// swaps both to the other player.
		string victim = "Player2", other = "Canvas/P1ScoreCtrl";
		switch (trap)
		{
			case 0:
				Lift("ElevatorR").TrapActivate();
				Lift("ElevatorL").TrapActivate();
				Play.Put("Player2", -6, Play.At("ElevatorL").y + 1);
				break;
			case 1:
				gc.GetComponent<DroneTrap>().Activate();
				// Waits up to 300 for any of the listed deathzones. The next line then takes the
				// first one that exists, checked in the order 2, 3, 4, 9, 10.
				Play.Until(() => Play.Find("Deathzone2") || Play.Find("Deathzone3") || Play.Find("Deathzone4") || Play.Find("Deathzone9") || Play.Find("Deathzone10"), 300);
				GameObject zone = new[] { 2, 3, 4, 9, 10 }.Select(i => Play.Find("Deathzone" + i)).First(z => z != null);
				GameObject.FindGameObjectWithTag("Buff")?.SetActive(false); // an Immunity buff at BuffSpawn1, under Deathzone10, would spare Player2
				Play.Put("Player2", zone.transform.position.x, zone.transform.position.y);
				break;
			case 2:
				gc.GetComponent<Redneck>().SetActive(true);
				victim = "Player1";
				other = "Canvas/P2ScoreCtrl";
				break;
			case 3:
				gc.GetComponent<LampTrap>().Activate(true);
				Play.Put("Player2", -4, -2.3f);
				break;
		}
		Play.Until(() => Play.Mover(victim).dead, 400);
		Play.Do("wait 30");
		// After the kill, the surviving player's score must read 3 and every trap flag must be
		// false.
		Assert.Equal("3", Play.Text(other));
		Assert.All(Running(), Assert.False);
	}

	[Fact]
	public void Redneck_AimsItsLaserAtThePlayer_EvenWhereItsRayHitsNothing()
	{
		Stage2();
		Play.Put("Player1", -9.5f, 8);
		Controller().GetComponent<Redneck>().SetActive(true);
		Play.Do("wait 1");
		Vector3[] laser = Play.Find("Laser1").GetComponent<LineRenderer>().points;
		// The end point of the laser must share the player's x to two decimals while reaching
		// above y = 50.
		Assert.Equal(-9.5f, laser[1].x, 2);
		Assert.True(laser[1].y > 50);
	}

	[Fact]
	public void Volume_IsKeptInPlayerPrefs_AndAppliedAtTheNextStart()
	{
		Play.NewGame();
		// With no stored preferences, Start must both apply and store the default of 0.8.
		File.Delete(PlayerPrefs.path);
		AudioListener.volume = 1;
		Game.Start();
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("Game Volume", 0));

		Play.Do("volume 0.3");
		Assert.Equal(0.3f, AudioListener.volume);
		// The listener is set back to 1 so that the 0.3 seen after Start can only come from the
		// stored preference.
		AudioListener.volume = 1;
		Game.Start();
		Assert.Equal(0.3f, AudioListener.volume);
	}

	[Fact]
	public void DuelAim_TurnsThatPlayersAimByNinetyDegreesAPress()
	{
		Play.NewGame();
		Play.Do("toggle p1duelaim", "tap Space", "wait 250");
		Play.Do("press UpArrow", "wait 10", "release UpArrow");
		Assert.Equal(-90, Angle("player1Aim"), 1);
		Play.Do("tap DownArrow", "tap DownArrow");
		// From -90, two down taps give 90, so each tap turns the aim by 90 degrees.
		Assert.Equal(90, Angle("player1Aim"), 1);
		Play.Do("press W", "wait 10", "release W");
		// Player 2's duel aim was never toggled, and its expected heading after the W press is
		// -50.
		Assert.Equal(-50, Angle("player2Aim"), 1);
	}
}
