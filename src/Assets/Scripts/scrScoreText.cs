/*
 * Fills this Text with the chosen player's score from the static scrScore fields once at Start, so
 * a new scene shows carried-over totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrScoreText : MonoBehaviour {

	public enum Player
	{
		Player1,
		Player2
	}
	
	public Player player;
	
	void Start () {
		
		switch (player)
		{
			case Player.Player1:
				GetComponent<Text>().text = scrScore.Player1Score.ToString();
				break;
			case Player.Player2:
				GetComponent<Text>().text = scrScore.Player2Score.ToString();
				break;
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (!PhotonNetwork.offlineMode)
        {
            if (stream.isWriting)
            {
                
            }
            else
            {
               
            }
        }
    }
}
