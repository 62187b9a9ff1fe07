/*
 * Checks the win screen and the pause. The win screen shows the winner from scrScore and plays its
 * clip, and Backspace or a released bumper goes back to the menu. The pause is toggled by Escape
 * or a Start button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
	[Theory]
	[InlineData(4, 1, "WinnerRed", "win")]
	[InlineData(2, 5, "WinnerBlue", "win")]
	[InlineData(3, 3, "Draw", "draw")]
	public void WinScreen_ShowsTheWinnerByTheScores_AndBackspaceGoesToTheMenuWithScoresReset(int red, int blue, string shown, string clip)
	{
		Play.NewGame();
		scrScore.Player1Score = red;
		scrScore.Player2Score = blue;
		Application.LoadLevel("win");
		Play.Do("wait 2");
		// Where keeps only the labels found in the scene, so for 4 to 1 the result must be exactly
		// { WinnerRed }, which shows the other two are absent.
		Assert.Equal(new[] { shown }, new[] { "WinnerRed", "WinnerBlue", "Draw" }.Where(n => Play.Find(n) != null));
		Assert.Equal(clip, Play.Find("WinScreen").GetComponent<AudioSource>().played.name);
		Play.Do("tap Backspace", "wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(0, scrScore.Player1Score + scrScore.Player2Score);
	}

	[Fact]
	public void WinScreen_ABumperGoesToTheMenuWhenReleased()
	{
		Play.NewGame();
		Application.LoadLevel("win");
		Play.Do("wait 2", "press RB_2", "wait 2");
		Assert.Equal("win", Application.loadedLevelName);
		Play.Do("release RB_2", "wait 2");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void Pause_EscapeOrStartStopsTimeAndInput_UntilPressedAgain()
	{
		Play.Match();
		Play.Do("tap Escape");
		Assert.Equal(0, Time.timeScale);
		string seconds = Play.Text("Canvas/Timer");
		Play.Do("press LeftArrow", "wait 100");
		Assert.Equal(seconds, Play.Text("Canvas/Timer"));
		Assert.Equal(8.5f, Play.At("Player1").x);
		Play.Do("tap Escape", "wait 20", "release LeftArrow");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.At("Player1").x < 8);

		// Start on pad 2 pauses, so Keypad3 fires no shot; Start on pad 1 then resumes, and the
		// next Keypad3 shot appears.
		Play.Do("tap Start_2", "tap Keypad3", "wait 1");
		Assert.Null(Play.Find("Player1_Shot"));
		Play.Do("tap Start_1", "tap Keypad3", "wait 1");
		Assert.NotNull(Play.Find("Player1_Shot"));
	}
}
