/*
 * Kills a player who stays inside this trigger, and clears every stage trap on request. Start
 * caches the switch script for the loaded level, SwitchScript2 on stage2 and SwitchScript
 * elsewhere, so only one of the two fields is set. destroyTraps uses the matching switch to free
 * spawns and shuts down that stage's own hazards.
 */
using UnityEngine;

public class Hazard : Photon.MonoBehaviour {
	private SwitchScript switchi;
	private SwitchScript2 switchi2;

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "stage2") {
			switchi2 = GameObject.Find("Switch2").GetComponent<SwitchScript2> ();
		}else{
			switchi = GameObject.Find ("Switch").GetComponent<SwitchScript> ();
		}
	}
	
	PlayerMovement PlayerMov;

	void OnTriggerStay2D(Collider2D other){
		if ((other.name == "Player1") || (other.name == "Player2")) {
			// Together with the inner check, damage applies only when isMasterClient is true,
			// online or offline; the outer test alone would let any online client through.
			if (!PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient) {
				PlayerMov = other.GetComponent<PlayerMovement> ();
				if (!PlayerMov.Immunity) {
						if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient) {
							// A shot named after a player spares that player, and
							// ShotDeadly(Clone) hurts neither player.
							if (((other.gameObject.name == "Player1" && name != "Player1_DeadlyShot") || (other.gameObject.name == "Player2" && name != "Player2_DeadlyShot")) && name != "ShotDeadly(Clone)") {
									PlayerMov.send = true;
									PlayerMov.die (name);
									// OnTriggerStay2D repeats every physics step while the player
									// overlaps, so the 3.5-second immunity keeps one stay from
									// killing the player again each step.
									PlayerMov.ActivateImmunity (3.5f);
							}
					}

				} 
			}
		}


	}
	
	public void destroyTraps(){		
		//Destroy any existing traps
		GameObject[] traps = GameObject.FindGameObjectsWithTag("Trap");
		for (int i = 0; i < traps.Length; i++){
			Destroy(traps[i]);
		}

		// Acid and saws are handled only on main and mainOnline; the trailing else branch also
		// calls FreeSpawns on the stage-one switch for these levels.
		if (Application.loadedLevelName == "main" || Application.loadedLevelName == "mainOnline") {
			switchi.FreeSpawns ();
			
			//Destroy acid and saws
			GameObject[] acids = GameObject.FindGameObjectsWithTag ("Acid");
			foreach (GameObject acid in acids) {
				acid.GetComponent<Acid> ().Deactivate ();
			}

			GameObject[] saws = GameObject.FindGameObjectsWithTag ("Saw");
			foreach (GameObject saw in saws) {
				saw.GetComponent<SahaAnsaScript> ().Deactivate ();
			}
			foreach (GameObject saw2 in saws) {
				saw2.GetComponent<SahaAnsaScript> ().Deactivate ();
			}
		}
		// On stage2 the elevators and the drone, redneck and lamp traps on GameController are
		// switched off and both lasers are removed; each named object must exist, or the chained
		// GetComponent call fails.
		if (Application.loadedLevelName == "stage2"){
			switchi2.FreeSpawns ();

			//Stage2 traps destroy
			GameObject.Find("ElevatorR").GetComponent<Elevator>().TrapDeactivate();
			GameObject.Find("ElevatorL").GetComponent<Elevator>().TrapDeactivate();
			GameObject.Find ("GameController").GetComponent<DroneTrap> ().Deactivate ();
			GameObject.Find ("GameController").GetComponent<Redneck> ().SetActive(false);
			GameObject.Find ("GameController").GetComponent<LampTrap> ().Activate(false);
			Destroy(GameObject.Find ("Laser1"));
			Destroy(GameObject.Find ("Laser2"));
		} else {
			switchi.FreeSpawns ();
		}
	}
}
