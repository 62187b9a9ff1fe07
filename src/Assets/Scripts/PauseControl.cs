using UnityEngine;

public class PauseControl : MonoBehaviour {

	public bool GameIsPaused;

	// Escape or Start toggles the pause, and with it the time
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start_1") || Input.GetButtonDown("Start_2")) {
			GameIsPaused = !GameIsPaused;
			Time.timeScale = GameIsPaused ? 0 : 1;
		}
	}
}
