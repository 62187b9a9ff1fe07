/*
 * Keeps the global audio volume in PlayerPrefs under Game Volume. At Start it applies the saved
 * value, writing the 0.8 default first if none exists, and changeVolume saves and applies any new
 * value passed in.
 */
using UnityEngine;

public class GameVolume : MonoBehaviour {

    float gameVolume = 0.8f;

    // Use this for initialization
    void Start () {
        gameVolume = PlayerPrefs.GetFloat ("Game Volume", gameVolume);
		if (PlayerPrefs.HasKey ("Game Volume")) {
			AudioListener.volume = PlayerPrefs.GetFloat ("Game Volume", gameVolume);
		} else {
			PlayerPrefs.SetFloat ("Game Volume", gameVolume);
			AudioListener.volume = gameVolume;
		}
    }
    
        // Update is called once per frame
    void Update() {

    }

    public void changeVolume(float value)
    {
        gameVolume = value;
        PlayerPrefs.SetFloat("Game Volume", gameVolume);
        AudioListener.volume = PlayerPrefs.GetFloat("Game Volume", gameVolume);
    }
}
