/*
 * Holds per-player settings (controller use, duel aiming, knockback and stun length handicaps) as
 * plain get/set properties over private fields, with handicaps starting at 0. Start marks the
 * object with DontDestroyOnLoad, so the values persist across scene loads.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class scrVariableManager : MonoBehaviour {

	#region Private Variables
	private bool player1Controller;
	private bool player2Controller;
	private bool player1DuelAim;
	private bool player2DuelAim;
	private int knockback1Handicap = 0;
	private int knockback2Handicap = 0;
	private int stunlength1Handicap = 0;
	private int stunlength2Handicap = 0;
	#endregion
	
	//GETTERS - SETTERS
	public bool Player1Controller {
		get {
			return player1Controller;
		}
		set {
			player1Controller = value;
		}
	}
	
	public bool Player2Controller {
		get {
			return player2Controller;
		}
		set {
			player2Controller = value;
		}
	}	
	
	public bool Player1DuelAim {
		get {
			return player1DuelAim;
		}
		
		set {
			player1DuelAim = value;
		}
	}
	
	public bool Player2DuelAim {
		get {
			return player2DuelAim;
		}
		
		set {
			player2DuelAim = value;
		}
	}
	
	public int Knockback1Handicap {
		get {
			return knockback1Handicap;
		}
		set {
			knockback1Handicap = value;
		}
	}
	
	public int Knockback2Handicap {
		get {
			return knockback2Handicap;
		}
		set {
			knockback2Handicap = value;
		}
	}
	
	public int Stunlength1Handicap {
		get {
			return stunlength1Handicap;
		}
		set {
			stunlength1Handicap = value;
		}
	}
	
	public int Stunlength2Handicap {
		get {
			return stunlength2Handicap;
		}
		set {
			stunlength2Handicap = value;
		}
	}

	
	void Start ()
	{
		// DontDestroyOnLoad only keeps root GameObjects, so this object must sit at the top of the
		// hierarchy for its settings to survive.
		DontDestroyOnLoad(transform.gameObject);
	}

	void Update () 
	{
	
		
	}
	
	
}
