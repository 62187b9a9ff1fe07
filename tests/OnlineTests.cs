/*
 * Drives the online mode with PhotonNetwork.JoinRoomAsMaster and SecondPlayerJoins, and checks
 * what reaches PhotonNetwork.sent. As master, the match waits for a second player; then both
 * players are instantiated, with player 2 owning his player and aim. Punches, shots and a switch
 * hit then go out as RPCs, followed by a buff. The stage2 test checks the same switch and buff
 * path with that stage's switch.
 */
using System;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	[Fact]
	public void Online_TheMasterWaitsForPlayer2_InstantiatesBothAndHandsOverPlayer2_AndPlaysThroughRPCs()
	{
		Play.NewGame();
		PhotonNetwork.JoinRoomAsMaster();
		PhotonNetwork.playersElsewhere = 3; // online on the server, but not in this room
		Application.LoadLevel("mainOnline");
		Play.Do("wait 150");
		// The count is still 3 after 150 waits, where the offline countdown in Stage1Tests reaches
		// 2 after 57, so with nobody else in the room the countdown holds.
		Assert.Equal("3", Play.Text("Canvas/BeginCount"));
		PhotonNetwork.SecondPlayerJoins();
		Play.Do("wait 250");
		Assert.Contains("Instantiate Player1", PhotonNetwork.sent);
		Assert.Contains("Instantiate Player2", PhotonNetwork.sent);
		Assert.True(Play.Find("Player1").GetPhotonView().isMine);
		Assert.Equal(2, Play.Find("Player2").GetPhotonView().ownerId);
		Assert.False(Play.Find("Player2").GetPhotonView().isMine);
		Assert.Equal(2, Play.Find("GameController/player2Aim").GetPhotonView().ownerId);

		// a shot of player 2's has just come in from the other client when player 1 fires
		GameObject theirs = (GameObject)UnityEngine.Object.Instantiate(PhotonNetwork.prefabs["Shot"], new Vector3(-5, 0, 0), Quaternion.identity);
		theirs.GetPhotonView().ownerId = 2;
		Play.Do("tap Keypad2", "wait 2", "tap Keypad3", "wait 2", "tap H", "wait 2");
		Assert.Contains("PunchRPC", PhotonNetwork.sent);
		Assert.Contains("Fire", PhotonNetwork.sent);
		Assert.Equal(1, Play.Find("Player1_Shot").GetPhotonView().ownerId);
		Assert.Equal("Shot(Clone)", theirs.name);
		// Only the local shot is renamed Player1_Shot with owner 1, and the shot owned by player 2
		// keeps its clone name.
		Assert.Null(Play.Find("Player2_Shot"));

		Vector3 s = Play.At("Switch");
		Play.Put("Player1", s.x + 1, s.y);
		Play.Do("wait 40", "tap Keypad2", "wait 10");
		Assert.Equal("1", Play.Text("Canvas/P1ScoreCtrl"));
		Assert.Contains("moveSwitchRPC", PhotonNetwork.sent);
		Assert.Contains(PhotonNetwork.sent, m => m.StartsWith("Spawn") && m.EndsWith("RPC"));
		// SpawnBuff is awaited for up to 600 frames rather than after a fixed wait.
		Play.Until(() => PhotonNetwork.sent.Contains("SpawnBuff"), 600);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Buff"));
	}

	[Fact]
	public void OnlineStage2_TheSwitchsNewPlaceAndTheBuffsGoToTheOtherClient()
	{
		Play.NewGame();
		PhotonNetwork.JoinRoomAsMaster();
		PhotonNetwork.SecondPlayerJoins();
		Application.LoadLevel("stage2");
		Play.Do("wait 250");
		Vector3 s = Play.At("Switch2");
		Play.Put("Player1", s.x + 1, s.y);
		Play.Do("wait 40", "tap Keypad2", "wait 10");
		Assert.Equal("1", Play.Text("Canvas/P1ScoreCtrl"));
		Assert.Contains("SpawnSwitchRPC", PhotonNetwork.sent);
		Play.Until(() => PhotonNetwork.sent.Contains("SpawnBuff"), 300);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Buff"));
	}
}
