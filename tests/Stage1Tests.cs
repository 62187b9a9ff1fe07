/*
 * Plays stage 1 through Play's commands and checks what the player sees: menu selection and
 * loading, gamepad play, the countdown and timer, walking and jumping, punches, aiming and shots,
 * and buffs. Players spawn on the ground at y -2.3. Player 1 starts at x 8.5 and uses the arrows
 * and keypad, and player 2 starts at -8.5 and uses A, D and F.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Stage1Tests
{
	static Color ColorOf(GameObject item) { return item.GetComponent<Renderer>().material.color; }
	/// <summary>
	/// Gives the angle of the transform's right vector in degrees: a right vector of (0.64, -0.77)
	/// gives atan2(-0.77, 0.64), about -50.
	/// </summary>
	static float Angle(Transform t) { return Mathf.Atan2(t.right.y, t.right.x) * Mathf.Rad2Deg; }
	static GameControllerScript Controller() { return Play.Find("GameController").GetComponent<GameControllerScript>(); }

	[Fact]
	public void Menu_KeysAndStickSelectWithWrapAround_AndEachItemLoadsItsLevel()
	{
		Play.NewGame();
		ChooseLevel menu = Play.Find("Menu").GetComponent<ChooseLevel>();
		Play.Do("wait 1");
		Assert.Equal(Color.red, ColorOf(menu.Level1));
		Play.Do("tap DownArrow");
		Assert.Equal(Color.red, ColorOf(menu.Level2));
		Assert.Equal(Color.white, ColorOf(menu.Level1));
		Play.Do("tap UpArrow", "tap UpArrow");
		Assert.Equal(Color.red, ColorOf(menu.Back));
		// A stick value of 0.9 moves the selection one step the way DownArrow does, wrapping from
		// Back to Level1.
		Play.Do("axis L_YAxis_1 0.9", "wait 1", "axis L_YAxis_1 0", "wait 1");
		Assert.Equal(Color.red, ColorOf(menu.Level1));

		Play.Do("tap UpArrow", "tap Space", "wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.NotSame(menu, Play.Find("Menu").GetComponent<ChooseLevel>());
		Play.Do("tap Space", "wait 1");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void StartButton_ChoosesGamepadPlay_AndThePlayersTakeTheStick()
	{
		Play.Match("tap Start_1");
		Assert.True(ChooseLevel.Controller);
		Assert.True(Play.Mover("Player1").Controller);
		// Being above -2 ten waits after LB_1 shows the bumper made player 1 jump, and x below 7
		// shows the stick moved him left from 8.5.
		Play.Do("axis L_XAxis_1 -1", "wait 25", "axis L_XAxis_1 0", "tap LB_1", "wait 10");
		Assert.True(Play.At("Player1").x < 7);
		Assert.True(Play.At("Player1").y > -2);

		Play.Match();
		Assert.False(Play.Mover("Player1").Controller);

		// with stick jump, a stick held down for several frames jumps as high as a flick
		Play.Match("tap Start_1");
		Play.Mover("Player1").stickJump = true;
		Play.Do("axis L_YAxis_1 -1", "wait 1", "axis L_YAxis_1 0");
		float flick = Top("Player1", 40);
		Play.Do("axis L_YAxis_1 -1");
		float held = Top("Player1", 10);
		Play.Do("axis L_YAxis_1 0");
		// The test asserts equality to two decimals, so holding the stick at -1 for ten frames
		// must peak where a one-frame flick did.
		Assert.Equal(flick, held, 2);
	}

	// The highest the player gets over the next frames.
	static float Top(string player, int frames)
	{
		float top = Play.At(player).y;
		for (int i = 0; i < frames; i++)
		{
			Game.Wait(1);
			top = Math.Max(top, Play.At(player).y);
		}
		return top;
	}

	[Fact]
	public void Countdown_Shows321Fight_ThenThePlayersAppearAndTheTimerRuns()
	{
		Play.NewGame();
		Play.Do("tap Space", "wait 2");
		Assert.Equal("3", Play.Text("Canvas/BeginCount"));
		Assert.Null(Play.Find("Player1"));
		// Each count step comes about 60 waits after the last: 3 at 2 waits, 2 at 57, 1 at 117,
		// and FIGHT! at 177, when the players appear.
		Play.Do("wait 55");
		Assert.Equal("2", Play.Text("Canvas/BeginCount"));
		Play.Do("wait 60");
		Assert.Equal("1", Play.Text("Canvas/BeginCount"));
		Assert.Null(Play.Find("Player1"));
		Play.Do("wait 60");
		Assert.Equal("FIGHT!", Play.Text("Canvas/BeginCount"));
		Assert.Equal(new Vector3(8.5f, -2.3f, 0), Play.At("Player1"));
		Assert.Equal(new Vector3(-8.5f, -2.3f, 0), Play.At("Player2"));
		Assert.Equal("90", Play.Text("Canvas/Timer"));
		Play.Do("wait 60");
		Assert.Null(Play.Find("Canvas/BeginCount"));
		Play.Do("wait 55");
		Assert.Equal("89", Play.Text("Canvas/Timer"));
	}

	[Fact]
	public void MatchTimer_CountsDownWithTwoDigits_RedFromTen_ThenLoadsTheWinScreen()
	{
		Play.Match();
		Text timer = Play.Find("Canvas/Timer").GetComponent<Text>();
		Play.Until(() => timer.text == "11", 5000);
		Assert.Equal(Color.white, timer.color);
		Play.Until(() => timer.text == "10", 60);
		Assert.Equal(Color.red, timer.color);
		Play.Until(() => timer.text == "09", 60);
		Play.Until(() => Application.loadedLevelName == "win", 600);

		// a timer set to start below 11 is red from the start and counts down
		Play.NewGame();
		Play.Do("tap Space");
		// The seconds are set right after tap Space, before any wait, so the first text shown is
		// 10 and it is already red.
		Play.Find("Canvas/Timer").GetComponent<scrTimer>().seconds = 10;
		Play.Do("wait 1");
		timer = Play.Find("Canvas/Timer").GetComponent<Text>();
		Assert.Equal("10", timer.text);
		Assert.Equal(Color.red, timer.color);
		Play.Until(() => timer.text == "09", 300);
	}

	[Fact]
	public void Moving_WalksFacesTheWay_JumpsOnlyFromTheGround_AndLands()
	{
		Play.Match();
		Transform p1 = Play.Find("Player1").transform;
		Play.Do("press LeftArrow", "wait 25", "release LeftArrow", "wait 1");
		Assert.InRange(p1.position.x, 5.5f, 6.5f);
		// Facing follows the sign of localScale.x: it is positive after walking left and negative
		// after a step right.
		Assert.True(p1.localScale.x > 0);
		Play.Do("press RightArrow", "wait 5", "release RightArrow", "wait 1");
		Assert.True(p1.localScale.x < 0);

		Play.Do("tap Keypad1", "wait 8");
		Assert.False(Play.Mover("Player1").grounded);
		float top = p1.position.y;
		// A second Keypad1 in the air adds no jump, since 30 waits later player 1 is below the
		// height seen after 8.
		Play.Do("tap Keypad1", "wait 30");
		Assert.True(p1.position.y < top);
		Play.Do("wait 30");
		Assert.Equal(-2.3f, p1.position.y, 2);
		Assert.True(Play.Mover("Player1").grounded);

		Play.Do("press A", "wait 10", "release A", "wait 1");
		Assert.True(Play.At("Player2").x < -8.5f);

		// letting go of the jump key early cuts the jump short
		Play.Do("press F");
		float held = Top("Player2", 60);
		Play.Do("release F", "wait 1", "press F", "wait 4", "release F");
		// F is player 2's jump, and a 4-wait press must peak more than a unit below a held one.
		Assert.True(Top("Player2", 60) < held - 1);
	}

	static void WalkToPlayer2()
	{
		Play.Do("press LeftArrow", "wait 180", "release LeftArrow", "wait 1");
		Assert.InRange(Play.At("Player1").x, -7.8f, -7.5f);
	}

	// Player 1 punches player 2 and, over the next 30 frames, how far the camera shook and how high player 2 rose.
	static float[] PunchPlayer2()
	{
		Transform cam = Camera.main.transform;
		// top starts at ground level, so the second value is player 2's rise above -2.3, and shake
		// is the camera's largest distance from the world origin.
		float shake = 0, top = -2.3f;
		Play.Do("tap Keypad2");
		for (int i = 0; i < 30; i++)
		{
			Game.Wait(1);
			shake = Math.Max(shake, cam.position.magnitude);
			top = Math.Max(top, Play.At("Player2").y);
			if (i == 8) Assert.False(Play.Mover("Player2").CanMove);
		}
		return new[] { shake, top + 2.3f };
	}

	[Fact]
	public void Punch_KnocksTheOtherAwayAndStunsHim_ShakesTheScreen_AndTheBuffKnocksHimUpHarder()
	{
		Play.Match();
		WalkToPlayer2();
		float[] normal = PunchPlayer2();
		Assert.True(normal[0] > 0);
		Assert.True(Play.At("Player2").x < -8.6f);

		Play.Match();
		WalkToPlayer2();
		UnityEngine.Object.Instantiate(Controller().BuffPunch, Play.At("Player1"), Quaternion.identity);
		Play.Do("wait 2");
		Assert.NotNull(Play.Find("Player1/Uppercut"));
		// BuffPunch dropped on player 1 adds an Uppercut child, and the next punch must lift
		// player 2 over four times as high and use the Uppercut up.
		Assert.True(PunchPlayer2()[1] > normal[1] * 4);
		Assert.Null(Play.Find("Player1/Uppercut"));
	}

	[Fact]
	public void Aim_TurnsWithTheKeys_AShotHasACooldown_AndItsHitStunsTheOther()
	{
		Play.Match();
		Transform aim = Play.Find("GameController/player1Aim").transform;
		Play.Do("press UpArrow", "wait 10", "release UpArrow");
		Assert.Equal(-50, Angle(aim), 1);
		Play.Do("press DownArrow", "wait 10", "release DownArrow");
		Assert.Equal(0, Angle(aim), 1);

		Play.Do("tap Keypad3", "wait 1", "tap Keypad3", "wait 1");
		Assert.Equal(1, Play.Count("Player1_Shot"));
		Play.Do("wait 40", "tap Keypad3", "wait 1");
		// A second shot one frame after the first is refused, while one after 40 more waits fires,
		// so the cooldown lies between those.
		Assert.Equal(2, Play.Count("Player1_Shot"));
		Play.Until(() => !Play.Mover("Player2").CanMove, 100);
		Play.Do("press D", "wait 20", "release D");
		// D is player 2's right: while stunned by the shot he stays at -8.5, and 60 waits later he
		// moves again.
		Assert.Equal(-8.5f, Play.At("Player2").x, 2);
		Play.Do("wait 60", "press D", "wait 20", "release D");
		Assert.True(Play.At("Player2").x > -8);
	}

	[Fact]
	public void Buffs_AppearOnASpawnAndVanish_AndThePickedOneGivesItsPower()
	{
		Play.Match();
		GameControllerScript gc = Controller();
		Play.Until(() => GameObject.FindGameObjectWithTag("Buff") != null, 600);
		GameObject buff = GameObject.FindGameObjectWithTag("Buff");
		Assert.Contains(gc.BuffSpawns, s => s.position == buff.transform.position);
		// Left alone, the buff is destroyed within 300 frames, and a destroyed object converts to
		// false, so !buff becomes true.
		Play.Until(() => !buff, 300);

		Play.Until(() => GameObject.FindGameObjectWithTag("Buff") != null, 700);
		buff = GameObject.FindGameObjectWithTag("Buff");
		string name = buff.name;
		Play.Put("Player1", buff.transform.position.x, buff.transform.position.y);
		Play.Do("wait 2");
		Assert.False(buff);
		// Each line ties one power to one buff name: for BuffPunch(Clone) only the Uppercut check
		// is true, and the other three are false.
		Assert.Equal(name == "BuffSpeed(Clone)", Play.Count("Effects(Clone)") > 0);
		Assert.Equal(name == "BuffPunch(Clone)", Play.Find("Player1/Uppercut") != null);
		Assert.Equal(name == "BuffShot(Clone)", Play.Find("GameController/player1Aim").GetComponent<scrAim>().DeadlyshotBuff);
		Assert.Equal(name == "BuffImmunity(Clone)", Play.Mover("Player1").Immunity);

		// speed, another buff, then speed again: the last speed lasts its full 5 seconds
		Play.Match();
		gc = Controller();
		foreach (GameObject b in new[] { gc.BuffSpeed, gc.BuffPunch, gc.BuffSpeed })
		{
			UnityEngine.Object.Instantiate(b, Play.At("Player1"), Quaternion.identity);
			Play.Do("wait 100");
		}
		Play.Do("press LeftArrow", "wait 10", "release LeftArrow", "wait 1");
		// Normal walking covered 2 to 3 units in 25 waits, about 1 unit in 10, so more than 1.5
		// here shows the speed from the last buff is still working.
		Assert.True(Play.At("Player1").x < 8.5f - 1.5f);
	}
}
