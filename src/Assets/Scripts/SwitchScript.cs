/*
 * Runs a networked switch that players punch to score points and unlock trap groups. A punch
 * spawns an effect and lets the master client, or the offline game, activate one random trap group
 * not yet used. It then moves the switch to a different random slot and credits the puncher
 * through moveSwitchRPC. Online, trap and move actions go to all clients through Photon RPCs;
 * offline, they run locally. FreeSpawns clears the trap flags and the controller's lightning and
 * statue switches so the groups can fire again.
 */
using UnityEngine;

public class SwitchScript : Photon.MonoBehaviour {

	/// <summary>
	/// Index 0 of both arrays is never chosen: trap groups use 1 to 4 and switch slots use 1 to 5.
	/// </summary>
	private bool[] spawns = new bool[5];
	private bool[] switchspawns = new bool [6];
	private Animator asd;
	public GameObject lightning;
	private GameObject l;
	public GameObject SwitchEf;
	//ensimmsen tyypin spawnien transform
	public Transform trap1Spawn1;
	public Transform trap1Spawn2;
	public Transform trap1Spawn3;
	public Transform trap1Spawn4;
	
	//toisen tyypin spawnien transform
	public Transform trap2Spawn1;
	public Transform trap2Spawn2;
	
	//Kolmannen transform
	public Transform trap3Spawn;

	//[4] tyyppiasetusten array für location
	public GameObject[] trap4Spawnlocations;

	//[5] tyypin transform
	public Transform trap5Spawn;

	//Paikat minne siirretään
	public Transform switchspawn1;
	public Transform switchspawn2;
	public Transform switchspawn3;
	public Transform switchspawn4;
	public Transform switchspawn5;


	//Spawnattavat
	public GameObject trap1;
	public GameObject trap2;
	public GameObject trap3;
	public GameObject trap4;
	public GameObject trap5;

	//Random luku siirtoja varten
	private int switchposluku;
	//kolmannen skriptin suositelluin spawntimer
	public float trapspawntimer;
	public GameObject[] SwitchGibs;
	private GameControllerScript gc;

	private ScreenShake ss;

	public GameObject Effects;
	private GameObject ef;
	private GameObject othr;

	public GameObject audioPlay;
	private GameObject a;

	// Use this for initialization
	void Start () {

		gc = 	GameObject.Find ("GameController").GetComponent<GameControllerScript>();
		ss = Camera.main.GetComponent<ScreenShake> ();
		for (int i = 0; i < spawns.Length; i++) {
			spawns [i] = false;
		}
		for (int i = 0; i < switchspawns.Length; i++) {
			switchspawns [i] = false;
		}

		// The switch starts in slot 3, so the first move must pick another slot.
		transform.position = switchspawn3.position;
		switchspawns [3] = true;
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "Player1Punch" || other.gameObject.tag == "Player2Punch") {
			Instantiate (SwitchEf, gameObject.transform.position, gameObject.transform.localRotation);
			if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient) {
				int i = 0;
				bool spawnb = false;
				// IndexOf from index 1 ends the loop once groups 1 to 4 are all used. Each pass
				// tries one random group, and the loop exits after the first successful spawn, so
				// a punch activates at most one group.
				while (System.Array.IndexOf(spawns, false, 1) != -1) {
					// Integer Random.Range excludes its maximum, so this gives 1 to 4.
					int spwn = Random.Range (1, spawns.Length);
               
					switch (spwn) {
					case 1:
                        if (spawns[spwn])
                        {
                            break;
                        }
                        Spawn1();
						spawnb = true;
						break;
					case 2:
                        if (spawns[spwn])
                        {
                            break;
                        }
                        Spawn2();
						spawnb = true;
						break;
					case 3:
                        if (spawns[spwn])
                        {
                            break;
                        }
                        spawnb = true;
						Spawn3 ();
						break;
					case 4:
                        if (spawns[spwn])
                        {
                            break;
                        }
						spawnb = true;
						Spawn4 ();
						break;
					default:
						Debug.Log ("nyt jokin kusee spawneissa");
						break;
					}
					i++;
					if (spawnb == true) {
						break;
					}
				}
			}

			bool switchb = false;
			while (switchb != true) {
				// Once group 2 is active, the choice narrows to slots 1 to 3 (Length - 2 is 4,
				// which is excluded).
				if (spawns [2] != true) {
					switchposluku = Random.Range (1, switchspawns.Length);
				} else {
					switchposluku = Random.Range (1, switchspawns.Length - 2);
				}
				// Picks again until it lands on a slot other than the current one. Every client
				// runs this loop, but only the master or the offline game actually moves the
				// switch.
				if (switchspawns [switchposluku] != true) {
					int player;
					if (other.gameObject.tag == "Player1Punch") {
						player = 1;
					} else {
						player = 2;
					}
					switch (switchposluku) {
					case 1:
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
							moveSwitch (switchposluku, player);
						switchb = true;
						break;
					case 2:
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
							moveSwitch (switchposluku, player);
						switchb = true;
						break;
					case 3:
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
							moveSwitch (switchposluku, player);
						switchb = true;
						break;
					case 4:
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
							moveSwitch (switchposluku, player);
						switchb = true;
						break;
					case 5:
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
							moveSwitch (switchposluku, player);
						switchb = true;
						break;
					default:
						Debug.Log ("nyt jokin kusee switchin siirtymisessä");
						break;
					}
                    // Runs after moveSwitch, so on the master or offline the effect appears at the
                    // new position.
                    Instantiate(SwitchEf, gameObject.transform.position, gameObject.transform.localRotation);
				}
               
            }
        }
    }

    GameObject SpawnTrap(GameObject trap, Transform spawn)
    {
        return Instantiate(trap, spawn.position, spawn.rotation) as GameObject;
    }

	void moveSwitch(int i, int player){
		// Online, the master broadcasts through the server so every client, itself included, moves
		// the switch. Offline, the RPC body runs directly.
		if (!PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient)
			photonView.RPC ("moveSwitchRPC", PhotonTargets.AllViaServer, i, player);
		else
			moveSwitchRPC (i, player);
	}

	[RPC]
	void moveSwitchRPC(int i, int player) {
		Gibs ();
		ss.Shake ();
		// Clears every slot flag before marking the new one, so exactly one slot is marked
		// occupied.
		for (int j = 0; j < switchspawns.Length; j++) {
			switchspawns [j] = false;
		}
		switchspawns [i] = true;
		switch (i) {
		case 1:
			transform.position = switchspawn1.position;
			break;
		case 2:
			transform.position = switchspawn2.position;
			break;
		case 3:
			transform.position = switchspawn3.position;
			break;
		case 4:
			transform.position = switchspawn4.position;
			break;
		case 5:
			transform.position = switchspawn5.position;
			break;
		default:
			Debug.Log ("hurpdurp");
			break;
		}
		if (player == 1) {
			// Only player values 1 and 2 score, and OnTriggerEnter2D passes only those.
			scrScore.AddPlayer1Score(1);
		}
		if (player == 2) {
			scrScore.AddPlayer2Score(1);
		}

	}

    public void FreeSpawns()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i] = false;
        }
		// Also turns off the statue and lightning traps that Spawn3RPC and Spawn4RPC switch on.
		gc.lightningActive = false;
		gc.statuesActive = false;
    }

	void Gibs() {
		a = Instantiate (audioPlay, transform.position, Quaternion.identity) as GameObject;
		a.SendMessage("Play", "switch");
		for (int i = 0; i < SwitchGibs.Length; i++) {
			Instantiate (SwitchGibs [i], transform.position, Quaternion.identity);
		}
    }


	void Spawn1(){
		// Takes the RPC path only when online, on the master, for a group not yet flagged;
		// otherwise the spawn runs locally. The flag is set afterwards in both cases.
		if (!PhotonNetwork.offlineMode && spawns[1] != true && PhotonNetwork.isMasterClient)
			photonView.RPC ("Spawn1RPC", PhotonTargets.AllViaServer);
		else
			Spawn1RPC ();
		spawns[1] = true;
	}
	[RPC]
	void Spawn1RPC() {
		// Group 1 places four trap1 copies and two trap2 copies at their fixed spawn points.
		SpawnTrap (trap1, trap1Spawn1);
		SpawnTrap (trap1, trap1Spawn2);
		SpawnTrap (trap1, trap1Spawn3);
		SpawnTrap (trap1, trap1Spawn4);
		SpawnTrap (trap2, trap2Spawn1);
		SpawnTrap (trap2, trap2Spawn2);
	}
	void Spawn2(){
		if (!PhotonNetwork.offlineMode && spawns[2] != true && PhotonNetwork.isMasterClient)
			photonView.RPC ("Spawn2RPC", PhotonTargets.AllViaServer);
		 else
			Spawn2RPC();
		spawns[2] = true;
	}
	[RPC]
	void Spawn2RPC() {
		SpawnTrap (trap3, trap3Spawn);
	}
	void Spawn3(){
		if (!PhotonNetwork.offlineMode && spawns[3] != true && PhotonNetwork.isMasterClient)
			photonView.RPC ("Spawn3RPC", PhotonTargets.AllViaServer);
		else
			Spawn3RPC ();

		spawns[3] = true;
	}
	[RPC]
	void Spawn3RPC() {
		gc.statuesActive = true;
	}
	void Spawn4(){
		if (!PhotonNetwork.offlineMode && spawns[4] != true && PhotonNetwork.isMasterClient)
			photonView.RPC ("Spawn4RPC", PhotonTargets.AllViaServer);
		else
			Spawn4RPC ();
		spawns[4] = true;
	}

	[RPC]
	void Spawn4RPC() {
		gc.lightningActive = true;
	}
}
