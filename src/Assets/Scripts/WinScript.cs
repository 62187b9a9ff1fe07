/*
 * Compares the static scrScore totals, activates the red, blue or draw display and plays the
 * matching clip; Backspace or releasing any bumper returns to the menu and zeroes both scores.
 */
using UnityEngine;

public class WinScript : MonoBehaviour {

	public GameObject WinnerRed;
	public GameObject WinnerBlue;
	public GameObject Draw;
	private int winner;
	private AudioSource audio;
	public AudioClip draw, win;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		if (scrScore.Player1Score > scrScore.Player2Score)
		{
			winner = 1;
		}
		else if (scrScore.Player2Score > scrScore.Player1Score)
		{
			winner = 2;
		}
		
		// winner stays 0 when the scores tie, so the default branch shows the draw.
		switch (winner)
		{
			case 1:
				WinnerRed.SetActive(true);
				audio.clip = win;
				break;
			
			case 2:
				WinnerBlue.SetActive(true);
				audio.clip = win;
				break;
			
			default:
				Draw.SetActive(true);
				audio.clip = draw;
				break;
		}
		audio.Play();
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Backspace))
		{
			Application.LoadLevel("menu");
			scrScore.Player1Score = 0;
			scrScore.Player2Score = 0;
		}
		
		if (Input.GetButtonUp("RB_1") || Input.GetButtonUp("RB_2") || Input.GetButtonUp("LB_1") || Input.GetButtonUp("LB_2"))
		{
			Application.LoadLevel("menu");
			scrScore.Player1Score = 0;
			scrScore.Player2Score = 0;
		}	
	}
}
