/*
 * A variant of the punchable switch in which the puncher's own client, not the master, decides the
 * outcome. On a punch, every client whose trigger fires shows effects and shakes the camera. The
 * puncher's client, or the offline game, activates one random unused trap group through Spawn1 to
 * Spawn4. These switch on scene traps and forward themselves to other clients as buffered RPCs.
 * The switch then moves through SpawnSwitch, which on the puncher's client sends the chosen slot
 * to the others. othr keeps the punch object so later calls can tell whether this client owns it.
 */
using UnityEngine;

public class SwitchScript2 : Photon.MonoBehaviour {

    /// <summary>
    /// Slot flags are used from index 1: trap groups 1 to 4 and switch positions 1 to 5.
    /// </summary>
    private bool[] spawns = new bool[5];
    private bool[] switchspawns = new bool[6];
    public GameObject SwitchEf;
    //[2] tyyppiasetusten muuttujat
    //[3] tyyppiasetusten muuttujat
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
    public GameObject trap3;
    public GameObject trap4;
    public GameObject trap5;

    //Random luku siirtoja varten
    private int switchposluku;
    //kolmannen skriptin suositelluin spawntimer
    public float trapspawntimer;
	public GameObject[] SwitchGibs;
	private GameControllerScriptStage2 gc;

	private ScreenShake ss;

	public GameObject Effects;
	private GameObject ef;

    private int toBeSpawned;
    /// <summary>
    /// The last punch object this client saw. SpawnSwitch and Spawn1 to Spawn4 read its owner to
    /// decide whether to broadcast, and SpawnSwitchRPC clears it.
    /// </summary>
    private GameObject othr;

	// Use this for initialization
	void Start () {

		gc = 	GameObject.Find ("GameController").GetComponent<GameControllerScriptStage2>();
		ss = Camera.main.GetComponent<ScreenShake> ();
		for (int i = 0; i < spawns.Length; i++) {
			spawns [i] = false;
		}
		for (int i = 0; i < switchspawns.Length; i++) {
			switchspawns [i] = false;
		}

		// othr is still null here, so the initial placement in slot 3 is local only.
		SpawnSwitch (switchspawn3, 3);
	}

	void OnTriggerEnter2D(Collider2D other) {

        if (other.gameObject.tag == "Player1Punch" || other.gameObject.tag == "Player2Punch")
        {
            othr = other.gameObject;

            Instantiate(SwitchEf, gameObject.transform.position, gameObject.transform.localRotation);
            Gibs();
            ss.Shake();

			// Ownership comes from the PhotonView on the punch object's parent, so only the
			// puncher's client rolls a trap group.
			if (PhotonNetwork.offlineMode || other.transform.parent.GetComponent<PhotonView>().isMine) {
				int i = 0;
				bool spawnb = false;


					// Stops once groups 1 to 4 are all flagged; otherwise it tries random groups
					// until it activates one unused group.
					while (System.Array.IndexOf(spawns, false, 1) != -1) {
						int spwn = Random.Range (1, spawns.Length);
	               
						switch (spwn) {
						case 1:
	                        if (spawns[spwn] == true)
	                        {
	                            break;
	                        }
	                        toBeSpawned = 1;
	                        Spawn1();
							spawnb = true;
							break;
						case 2:
	                        if (spawns[spwn] == true)
	                        {
	                            break;
	                        }
	                        toBeSpawned = 2;
	                        Spawn2();
							spawnb = true;
							break;
						case 3:
	                        if (spawns[spwn] == true)
	                        {
	                            break;
	                        }
	                        spawnb = true;
                            toBeSpawned = 3;
                            Spawn3 ();
							break;
						case 4:
	                        if (spawns[spwn] == true)
	                        {
	                            break;
	                        }
							spawnb = true;
                            toBeSpawned = 4;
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
            while (switchb != true)
            {
                if (spawns[2] != true)
                {
                    switchposluku = Random.Range(1, switchspawns.Length);
                }
                else
                {
                    // After group 2 is active, the choice narrows to slots 1 to 3.
                    switchposluku = Random.Range(1, switchspawns.Length - 2);
                }
                // A slot equal to the current one is rejected and rolled again. On clients that do
                // not own the punch, SpawnSwitch returns early, so only the puncher moves the
                // switch and broadcasts the slot.
                if (switchspawns[switchposluku] != true)
                {
                    switch (switchposluku)
                    {
                        case 1:
                            SpawnSwitch(switchspawn1, switchposluku);
                            switchb = true;
                            break;
                        case 2:
                            SpawnSwitch(switchspawn2, switchposluku);
                            switchb = true;
                            break;
                        case 3:
                            SpawnSwitch(switchspawn3, switchposluku);
                            switchb = true;
                            break;
                        case 4:
                            SpawnSwitch(switchspawn4, switchposluku);
                            switchb = true;
                            break;
                        case 5:
                            SpawnSwitch(switchspawn5, switchposluku);
                            switchb = true;
                            break;
                        default:
                            Debug.Log("nyt jokin kusee switchin siirtymisessä");
                            break;
                    }
					// Scoring runs on every client whose trigger fires, whoever owns the punch.
					if (other.gameObject.tag == "Player1Punch") {
						scrScore.AddPlayer1Score (1);
					}
					if (other.gameObject.tag == "Player2Punch") {
						scrScore.AddPlayer2Score (1);
					}


                    Instantiate(SwitchEf, gameObject.transform.position, gameObject.transform.localRotation);
                }
               
            }
        }
    }

    GameObject SpawnTrap(GameObject trap, Transform spawn)
    {
        return Instantiate(trap, spawn.position, spawn.rotation) as GameObject;
    }

    void SpawnSwitch(Transform switchspawn, int switchposluku)
    {
            // Online with a known punch, only the owner continues. It sends the slot to the others
            // as a buffered RPC, so later joiners receive it too, and then moves its own switch.
            if (othr != null && !PhotonNetwork.offlineMode)
            {
                if (!othr.transform.parent.GetComponent<PhotonView>().isMine)
                    return; //the puncher's client picks the place and sends it
                photonView.RPC("SpawnSwitchRPC", PhotonTargets.OthersBuffered, switchposluku);
            }
			transform.position = switchspawn.transform.position;
            // Resets all flags so only the new slot is marked occupied.
            for (int i = 0; i < switchspawns.Length; i++)
            {
                switchspawns[i] = false;
            }
            switchspawns[switchposluku] = true;
    }

    [RPC]
    void SpawnSwitchRPC(int switchposluku)
    {
        othr = null; //the place comes from the puncher's client: take it as given
        // Slot numbers 1 to 5 map to array positions 0 to 4; for example, slot 3 selects
        // switchspawn3.
        SpawnSwitch(new[] { switchspawn1, switchspawn2, switchspawn3, switchspawn4, switchspawn5 }[switchposluku - 1], switchposluku);
    }

    public void FreeSpawns()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i] = false;
        }

    }

    void SpawnTrap4()
    {
        // Repeats only while group 3 is flagged. Each run reschedules itself after trapspawntimer
        // seconds, so clearing the flag through FreeSpawns ends the chain at its next call.
        if (spawns[3])
        {
            int loc = Random.Range(0, trap4Spawnlocations.Length);
            Vector3 trapPos = new Vector3(trap4Spawnlocations[loc].transform.position.x, trap4Spawnlocations[loc].transform.position.y, 0);
            // Pushes the spawn 0.5 units further from x = 0. For example, a location at x 4 gives
            // 4.5, and one at x -4 gives -4.5.
            if (trapPos.x > 0)
            {
                trapPos.x = trapPos.x + 0.5f;
            }
            else
            {
                trapPos.x = trapPos.x - 0.5f;
            }
            Instantiate(trap4, trapPos, Quaternion.identity);
            Invoke("AnimateShooting", 0f);
            Invoke("SpawnTrap4", trapspawntimer);
        }
    }


	void Gibs() {
		for (int i = 0; i < SwitchGibs.Length; i++) {
			Instantiate (SwitchGibs [i], transform.position, Quaternion.identity);
		}
    }

    [RPC]
    void Spawn1(){
		// Group 1 activates the traps on both elevators. Groups 2 to 4 enable the DroneTrap,
		// Redneck and LampTrap components on the GameController.
		GameObject.Find ("ElevatorR").GetComponent<Elevator> ().TrapActivate ();
        GameObject.Find("ElevatorL").GetComponent<Elevator> ().TrapActivate ();
        // Forwarded only by the owner of the punch, only online, and only the first time the group
        // fires. Receivers run the same method, which activates the traps on their side.
        if (othr != null && othr.transform.parent.GetComponent<PhotonView> ().isMine && !PhotonNetwork.offlineMode && spawns[1] != true)
			photonView.RPC ("Spawn1", PhotonTargets.OthersBuffered);
		spawns[1] = true;
	}
    [RPC]
	void Spawn2(){
		GameObject.Find ("GameController").GetComponent<DroneTrap> ().Activate ();
		if (othr != null && othr.transform.parent.GetComponent<PhotonView>().isMine && !PhotonNetwork.offlineMode && spawns[2] != true)
			photonView.RPC ("Spawn2", PhotonTargets.OthersBuffered);
		spawns[2] = true;
	}
    [RPC]
	void Spawn3(){
		GameObject.Find ("GameController").GetComponent<Redneck> ().SetActive (true);
		if (othr != null && othr.transform.parent.GetComponent<PhotonView>().isMine && !PhotonNetwork.offlineMode && spawns[3] != true)
			photonView.RPC ("Spawn3", PhotonTargets.OthersBuffered);
		spawns[3] = true;
	}
    [RPC]
	void Spawn4(){
		GameObject.Find ("GameController").GetComponent<LampTrap> ().Activate (true);
		if (othr != null && othr.transform.parent.GetComponent<PhotonView>().isMine && !PhotonNetwork.offlineMode && spawns[4] != true)
			photonView.RPC ("Spawn4", PhotonTargets.OthersBuffered);
		spawns[4] = true;
	}
}
