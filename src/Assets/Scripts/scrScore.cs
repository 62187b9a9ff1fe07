/*
 * Static score state that outlives scene loads; each Add method raises one score and rewrites the
 * UI Text object that scrTimer assigns in Start, so that assignment must happen first.
 */
using UnityEngine;
using UnityEngine.UI;

public static class scrScore {
	public static GameObject Player1ScoreText = null;
	public static GameObject Player2ScoreText;
	public static int Player1Score = 0;
	public static int Player2Score = 0;
	
	public static void AddPlayer1Score (int amount)
	{
		Player1Score += amount;
		Player1ScoreText.GetComponent<Text>().text = Player1Score.ToString();
	}
	
	public static void AddPlayer2Score (int amount)
	{
		Player2Score += amount;
		Player2ScoreText.GetComponent<Text>().text = Player2Score.ToString();		
	}
}
