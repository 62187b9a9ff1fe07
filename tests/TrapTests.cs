/*
 * Tests the switch's four trap sets (saws, acid, statues and lightning) in a match level started
 * by Play.Match. PunchSwitch places Player 1 beside the switch and punches it, and Out reports
 * which sets are out: tags for the spawned saws and acid, and controller flags for statues and
 * lightning. Some tests spawn a trap prefab taken from SwitchScript directly. They then check the
 * kill, the 3-point award to the other player, the respawn, and that every trap is cleared
 * afterwards.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
	static GameControllerScript Controller() { return Play.Find("GameController").GetComponent<GameControllerScript>(); }
	static Animator Anim(string player) { return Play.Find(player + "/PlayerSprite").GetComponent<Animator>(); }

	// Which trap sets are out: saws, acid, statues, lightning.
	static bool[] Out()
	{
		GameControllerScript gc = Controller();
		// Saws and acid count as out when any object carries that tag, and the other two sets are
		// read from the controller's flags.
		return new[] { GameObject.FindGameObjectWithTag("Saw") != null, GameObject.FindGameObjectWithTag("Acid") != null, gc.statuesActive, gc.lightningActive };
	}

	// Player 1 stands beside the switch, facing it, and punches.
	static void PunchSwitch()
	{
		Vector3 s = Play.At("Switch");
		Play.Put("Player1", s.x + 1, s.y + 0.2f);
		// Waits 5 before the punch and 10 after it, so callers can check the score and the switch
		// position right away.
		Play.Do("wait 5", "tap Keypad2", "wait 10");
	}

	[Fact]
	public void Switch_APunchScores1_MovesTheSwitch_AndSetsOffATrapSet()
	{
		Play.Match();
		Play.Do("press LeftArrow", "wait 75", "release LeftArrow", "tap Keypad2", "wait 10");
		Assert.Equal("1", Play.Text("Canvas/P1ScoreCtrl"));
		Assert.Equal("0", Play.Text("Canvas/P2ScoreCtrl"));
		Assert.NotEqual(new Vector3(0, -2.6f, 0), Play.At("Switch"));
		Assert.Equal(1, Out().Count(o => o));
	}

	[Fact]
	public void Switch_EachPunchSetsOffASetNotYetOut_UntilAllFourAreOut()
	{
		Play.Match();
		// Both players are made immune so that no trap kill changes a score while the loop checks
		// that each punch adds exactly 1.
		Play.Mover("Player1").ActivateImmunity(100);
		Play.Mover("Player2").ActivateImmunity(100);
		int sets = 0;
		// Stops once all four sets are out, and fails if that takes 30 punches. Every punch must
		// move the switch and raise the count of sets by 0 or 1; for example, with 2 sets out, the
		// next count must be 2 or 3.
		for (int i = 1; sets < 4; i++)
		{
			Assert.True(i < 30);
			Vector3 before = Play.At("Switch");
			PunchSwitch();
			Assert.Equal(i.ToString(), Play.Text("Canvas/P1ScoreCtrl"));
			Assert.NotEqual(before, Play.At("Switch"));
			int now = Out().Count(o => o);
			Assert.InRange(now, sets, sets + 1);
			sets = now;
		}
	}

	[Fact]
	public void TrapKill_GibsTheDead_Gives3ToTheOther_RespawnsHim_AndClearsAllTraps()
	{
		Play.Match();
		Play.Mover("Player1").ActivateImmunity(100);
		// Two punches give Player 1 a score of 2, and the saw kill adds 3, which gives the 5
		// checked below.
		PunchSwitch();
		PunchSwitch();
		SwitchScript sw = Play.Find("Switch").GetComponent<SwitchScript>();
		// Spawns a saw one unit to the right of Player 2.
		UnityEngine.Object.Instantiate(sw.trap1, Play.At("Player2") + new Vector3(1, 0, 0), Quaternion.identity);
		Play.Until(() => Play.Mover("Player2").dead, 100);
		Play.Do("wait 30");
		Assert.True(Play.Count("Gib(Clone)") > 0);
		Assert.Equal(new Vector3(-8.5f, -2.3f, 0), Play.At("Player2"));
		Assert.Equal("5", Play.Text("Canvas/P1ScoreCtrl"));
		// Right after the kill the saws remain but have no Hazard component. After 110 more waits
		// they must be gone and Player 2 must be alive again.
		Assert.All(GameObject.FindGameObjectsWithTag("Saw"), s => Assert.Null(s.GetComponent<Hazard>()));
		Assert.False(Controller().statuesActive || Controller().lightningActive);
		Play.Do("wait 110");
		Assert.False(Play.Mover("Player2").dead);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Saw"));

		PunchSwitch();
		// Once the traps are cleared, a new punch must set off exactly one set again.
		Assert.Equal(1, Out().Count(o => o));
	}

	[Fact]
	public void Lightning_StrikesAtItsSpawn_AndElectrocutesThePlayerThere()
	{
		Play.Match();
		GameControllerScript gc = Controller();
		Play.Put("Player2", gc.lspawn.position.x, -2.3f);
		gc.lightningActive = true;
		Play.Until(() => Play.Find("Lightning") != null, 400);
		// Player 2 must die within 15 waits of the Lightning object appearing.
		Play.Until(() => Play.Mover("Player2").dead, 15);
		Assert.True(Anim("Player2").parameters.ContainsKey("Electrocuted"));
		Play.Do("wait 30");
		Assert.Equal("3", Play.Text("Canvas/P1ScoreCtrl"));
		// The kill clears the lightning flag, and the Lightning object must be gone two waits
		// later.
		Assert.False(gc.lightningActive);
		Play.Do("wait 2");
		Assert.Null(Play.Find("Lightning"));
	}

	[Fact]
	public void Statues_ShootADartAfterTheirAnimation_ThatKillsThePlayerInItsWay()
	{
		Play.Match();
		Controller().statuesActive = true;
		Play.Do("wait 20");
		// No dart may appear in the first 20 waits, and one must appear within the next 10.
		Assert.Null(Play.Find("trap_dart"));
		Play.Until(() => Play.Find("trap_dart") != null, 10);
		Play.Until(() => Play.Mover("Player1").dead || Play.Mover("Player2").dead, 200);
		Play.Do("wait 30");
		// Either player may be hit, so the score checked belongs to the one who survived.
		Assert.Equal("3", Play.Text(Play.Mover("Player1").dead ? "Canvas/P2ScoreCtrl" : "Canvas/P1ScoreCtrl"));
	}

	[Fact]
	public void Acid_RisesFromBelowTheFloor_AndDissolvesThePlayerInIt()
	{
		Play.Match();
		SwitchScript sw = Play.Find("Switch").GetComponent<SwitchScript>();
		UnityEngine.Object.Instantiate(sw.trap3, sw.trap3Spawn.position, Quaternion.identity);
		// The acid spawns at its own spawn point, and only Player 2's death is expected.
		Play.Until(() => Play.Mover("Player2").dead, 300);
		Assert.True(Anim("Player2").parameters.ContainsKey("Acid"));
		Play.Do("wait 30");
		Assert.Equal(new Vector3(-8.5f, -2.3f, 0), Play.At("Player2"));
		Assert.Equal("3", Play.Text("Canvas/P1ScoreCtrl"));
	}

	[Fact]
	public void Hazards_SpareTheImmune_AndADeadlyShotSparesItsShooter()
	{
		Play.Match();
		SwitchScript sw = Play.Find("Switch").GetComponent<SwitchScript>();
		Play.Mover("Player2").ActivateImmunity(5);
		// The saw spawns right on the immune Player 2, who must still be alive after 100 waits.
		UnityEngine.Object.Instantiate(sw.trap1, Play.At("Player2"), Quaternion.identity);
		Play.Do("wait 100");
		Assert.False(Play.Mover("Player2").dead);

		// Starts a new match, so the deadly-shot check begins from scores of 0.
		Play.Match();
		scrAim aim = Play.Find("GameController/player1Aim").GetComponent<scrAim>();
		aim.DeadlyshotBuff = true;
		Play.Do("tap Keypad3", "wait 1");
		Assert.NotNull(Play.Find("Player1_DeadlyShot"));
		Play.Do("wait 10");
		// Ten waits after firing, the shooter must be unharmed while the shot goes on to kill
		// Player 2 and score 3 for Player 1.
		Assert.False(Play.Mover("Player1").dead);
		Play.Until(() => Play.Mover("Player2").dead, 100);
		Assert.Equal("3", Play.Text("Canvas/P1ScoreCtrl"));
	}
}
