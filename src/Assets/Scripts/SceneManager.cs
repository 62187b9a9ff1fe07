/*
 * Holds four process-wide flags: each player's controller setting and duel-aim setting, each
 * flipped by its own static setter. Because they are static, they start false and keep their
 * values across scene loads.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	public static bool player1Controller;
    public static bool player2Controller;
	public static bool player1DuelAim;
	public static bool player2DuelAim;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public static void SetPlayer1Controller() {
		// Each call toggles the flag, so two calls restore the previous value.
		if (player1Controller == false) {
			player1Controller = true;
		} else {
			player1Controller = false;
		}
	}

	public static void SetPlayer2Controller()
    {
        if (player2Controller == false)
        {
            player2Controller = true;
        }
        else
        {
            player2Controller = false;
        }
    }

	public static void SetPlayer1DuelAim() {
		if (player1DuelAim == false) {
			player1DuelAim = true;
		} else {
			player1DuelAim = false;
		}
	}
	public static void SetPlayer2DuelAim() {
		if (player2DuelAim == false) {
			player2DuelAim = true;
		} else {
			player2DuelAim = false;
		}
	}
}
