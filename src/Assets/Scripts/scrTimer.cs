/*
 * Counts the match down from seconds, one step per second once StartCounter is called, showing at
 * least two digits. At 10 or below, the text turns red and the tile switches to redTile; below 1,
 * the win scene loads. Start also hands the score text objects to scrScore.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class scrTimer : Photon.MonoBehaviour {
	
	private Text Timer;
	public int seconds = 90;

	public GameObject tile;
	private SpriteRenderer tileRend;
	public Sprite redTile;	
	
	void Start () 
	{
		Timer = GetComponent<Text>();
		tileRend = tile.GetComponent<SpriteRenderer>();
		UpdateTimerText();
		scrScore.Player1ScoreText = GameObject.Find("Canvas/P1ScoreCtrl");
		scrScore.Player2ScoreText = GameObject.Find("Canvas/P2ScoreCtrl");
	}

	public void StartCounter()
	{
		StartCoroutine("ReduceSeconds", 1);
	}
	
	public IEnumerator ReduceSeconds (int amount)
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			seconds -= amount;
			UpdateTimerText();
		}
	}
	
	void UpdateTimerText()
	{
		if (seconds < 11)
		{
			Timer.color = Color.red;
			tileRend.sprite = redTile;
		}
		
		// Single-digit values are padded, so 9 shows as 09.
		if (seconds.ToString().Length < 2)
		{
			Timer.text = "0"+seconds.ToString();
		}
		else
		{
			Timer.text = seconds.ToString();
		}
		
		if (seconds < 1)
		{
			Application.LoadLevel("win");
		}
	}
}
