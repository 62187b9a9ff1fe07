/*
 * Spawns timed buff pickups on stage two. The master picks the buff and the other clients replay
 * it through an RPC, as on stage one, but timing uses Time.time instead of a countdown. The first
 * buff comes five seconds after Start, and later ones come every BuffSpawnDelay + BuffDuration
 * seconds.
 */
using UnityEngine;

public class GameControllerScriptStage2 : Photon.MonoBehaviour {

	public GameObject BuffSpeed;
	public GameObject BuffPunch;
	public GameObject BuffShot;
	public GameObject BuffImmunity;
	
	public Transform[] BuffSpawns;
	private float buffTimer;
	public float BuffDuration;
	public float BuffSpawnDelay;
	
	void Start () 
	{
		buffTimer = Time.time + 5.0f;
		
	}
	
	private void RemoveBuff()
	{
		Destroy (GameObject.FindGameObjectWithTag("Buff"));
		buffTimer = Time.time + BuffSpawnDelay;
	}
	
	[RPC]
	private void SpawnBuff(int buffSpawn, int buffRand)
	{
		switch (buffRand) {
		case 0:
			Instantiate(BuffSpeed, BuffSpawns[buffSpawn].position, BuffSpawns[buffSpawn].rotation);
			break;
		case 1:
			Instantiate(BuffPunch, BuffSpawns[buffSpawn].position, BuffSpawns[buffSpawn].rotation);
			break;
		case 2:
			Instantiate(BuffShot, BuffSpawns[buffSpawn].position, BuffSpawns[buffSpawn].rotation);
			break;
		case 3:
			Instantiate(BuffImmunity, BuffSpawns[buffSpawn].position, BuffSpawns[buffSpawn].rotation);
			break;
		default:
			break;
		}

		// Runs on each client that spawns the buff; RemoveBuff then restarts the gap from that
		// moment.
		Invoke("RemoveBuff", BuffDuration);

		if (!PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient) {
			photonView.RPC("SpawnBuff", PhotonTargets.OthersBuffered, buffSpawn, buffRand);
		}
	}
	
	void FixedUpdate()
	{
		
		if (Time.time > buffTimer)
		{
			if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
			{
				int spawner = Random.Range (0, BuffSpawns.Length);
				int rand = Random.Range(0, 4);
				
				SpawnBuff(spawner, rand);
				// For example, a spawn at 30 s with BuffDuration 10 and BuffSpawnDelay 15
				// schedules the next at 55 s, and RemoveBuff at 40 s sets the same 55 s.
				buffTimer = Time.time + BuffSpawnDelay + BuffDuration;
			}
		}
		
	}
}
