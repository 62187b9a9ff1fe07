/*
 * Runs stage-one hazards and pickups each physics step. Clouds drift in on every client, while
 * only the master client or offline play rolls lightning strikes, buff spawns and statue darts.
 * Buff and statue choices are made once on the master and replayed on the other clients through
 * buffered RPCs that carry the chosen indices, so every client spawns the same buff and fires the
 * same statue. Buff timing follows the countdown of the scrTimer found at Canvas/Timer, whereas
 * lightning, clouds and statues follow Time.time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameControllerScript : Photon.MonoBehaviour {
	public GameObject BuffSpeed;
	public GameObject BuffPunch;
	public GameObject BuffShot;
	public GameObject BuffImmunity;

	/// <summary>
	/// Seconds between lightning strikes; each strike sets t this far ahead.
	/// </summary>
	public float delay = 7;
	private float cloudSpawnRate = 1.5f;
	public float statueShootingRate = 15f;

	public Transform[] BuffSpawns;
	private float buffTimer;
	public float BuffDuration;
	public float BuffSpawnDelay;

    public GameObject lightning;
    public Transform lspawn;
    public bool lightningActive;
	public GameObject Effects;

    private GameObject ef;
    private GameObject l;
    private float t;

    public GameObject cloud;
    private float cloudTimer;

    public GameObject[] Statues;
    public GameObject Dart;
    public bool statuesActive;
    private float statueTimer;
    public float statueAnimTimer;
    private int shootingStatue;
    private Animator statueAnim;

    private scrTimer timer;
	
    void Start () 
	{
		timer = GameObject.Find("Canvas/Timer").GetComponent<scrTimer>();
		// A buff spawns once timer.seconds drops below buffTimer, so this relies on the countdown
		// decreasing; with 120 seconds left at Start, the first buff appears once fewer than 115
		// remain.
		buffTimer = timer.seconds - 5.0f;    
		// The first lightning strike comes no sooner than delay seconds after Start.
		t = Time.time + delay;
	}
	
	private void RemoveBuff()
	{
		// FindGameObjectWithTag returns a single object, so each call removes one Buff-tagged
		// object; this runs on every client that executed SpawnBuff.
		Destroy (GameObject.FindGameObjectWithTag("Buff"));
		buffTimer = timer.seconds - BuffSpawnDelay;
	}
	
	[RPC]
	private void SpawnBuff(int buffSpawn, int buffRand)
	{
		// buffRand 0 to 3 selects the speed, punch, shot or immunity pickup; any other value
		// spawns nothing but still schedules RemoveBuff.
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
		Invoke("RemoveBuff", BuffDuration);
		
		// Only the online master forwards the call, so clients receiving the RPC fail this check
		// and do not echo it back; OthersBuffered also replays it to players who join later.
		if (!PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient) {
			photonView.RPC("SpawnBuff", PhotonTargets.OthersBuffered, buffSpawn, buffRand);
		}
	}
	
	void FixedUpdate()
	{	
        // Clouds are spawned locally on every client at x = 20 every cloudSpawnRate seconds, with
        // no network sync.
        if (Time.time > cloudTimer)
        {
            Instantiate(cloud, new Vector3(20, 0, 0), Quaternion.identity);
            cloudTimer = Time.time + cloudSpawnRate;
        }

        if (Time.time > t && lightningActive)
        {
            if (PhotonNetwork.isMasterClient || PhotonNetwork.offlineMode)
            {
                float r = Random.Range(0.0f, 360f);
                // Offline strikes use the local prefab with no rotation; online strikes go through
                // PhotonNetwork.Instantiate of the trap_lightning resource with a random z
                // rotation between 0 and 360 degrees.
                if (PhotonNetwork.offlineMode)
                    l = Instantiate(lightning, lspawn.position, Quaternion.identity) as GameObject;
                else
                    l = PhotonNetwork.Instantiate("trap_lightning", lspawn.transform.position, Quaternion.Euler(new Vector3(0, 0, r)), 0);
                // resetCount is sent before theStart on the new strike; SendMessage with default
                // options expects a receiver for each.
                l.SendMessage("resetCount");
                l.name = "Lightning";
                l.SendMessage("theStart");
                t = Time.time + delay;
            }			
        }

        if (lightningActive == false)
        {
            // While lightning is off, objects named Lightning or Lightning_s are removed every
            // step, one of each per step, because Find returns only the first match.
            if (GameObject.Find("Lightning") || GameObject.Find("Lightning_s"))
            {
                Destroy(GameObject.Find("Lightning"));
                Destroy(GameObject.Find("Lightning_s"));
            }
       	}

        if (timer.seconds < buffTimer)
        {
        	if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
        	{
				// Random.Range with int arguments excludes the maximum, so spawner covers every
				// spawn point and rand is 0 to 3.
				int spawner = Random.Range (0, BuffSpawns.Length);
				int rand = Random.Range(0, 4);
				
				SpawnBuff(spawner, rand);
				// Places the next spawn after both the buff's lifetime and the gap. With 100
				// seconds left, BuffDuration 10 and BuffSpawnDelay 15, the next buff waits until
				// fewer than 75 remain. If the countdown keeps pace with real time, RemoveBuff at
				// 90 recomputes the same 75.
				buffTimer = timer.seconds - (BuffSpawnDelay + BuffDuration);
        	}
        }

        if (Time.time > statueTimer && statuesActive)
        {
			if (PhotonNetwork.offlineMode || PhotonNetwork.isMasterClient)
			{
				// statueTimer is set before shooting, so the next statue fires statueShootingRate
				// seconds later regardless of the animation.
				statueTimer = Time.time + statueShootingRate;
				int statueRand = Random.Range(0, Statues.Length);
	 			statueStartShoot(statueRand);
	 		}
        }
	}
	
	[RPC]
	void statueStartShoot(int shootingStat){
		// shootingStatue is shared with statueShoot, which reads it after statueAnimTimer seconds;
		// a newer call in between makes the pending dart leave from the newer statue.
		shootingStatue = shootingStat;
   		statueAnim = Statues[shootingStatue].GetComponent<Animator>();
   		statueAnim.SetTrigger("Shoots");
   		Invoke("statueShoot", statueAnimTimer);

   		if (!PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient)
		{
			photonView.RPC("statueStartShoot", PhotonTargets.OthersBuffered, shootingStat);
		}
	}

 	
 	void statueShoot(){
   		Vector3 spawn= new Vector3(Statues[shootingStatue].transform.position.x, Statues[shootingStatue].transform.position.y, 0);
   		// The dart starts half a unit further from x = 0 than the statue, with z forced to 0; for
   		// example, a statue at x = -8 fires from x = -8.5.
   		if (spawn.x > 0) {
   			spawn.x += 0.5f;
   		} else {
   			spawn.x -= 0.5f;
   		}
   		GameObject d = Instantiate(Dart, spawn, Quaternion.identity) as GameObject;
		d.name = "trap_dart";
   	}

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (!PhotonNetwork.offlineMode && stream.isWriting) {

		}

	}
}
