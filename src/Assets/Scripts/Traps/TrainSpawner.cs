/*
 * Spawns a train prefab on a random side every spawnRate seconds and briefly shows the hazard
 * object on the opposite side. Start arms a timer that sets canSpawn through SpawnReset; Update
 * consumes that flag, re-arms the timer and schedules the hazard on and off calls, so one spawn
 * happens per interval.
 */
using UnityEngine;

public class TrainSpawner : MonoBehaviour {

	public GameObject train;
	public GameObject rightSpawn;
	public GameObject leftSpawn;
	public GameObject rightHazard;
	public GameObject leftHazard;
	public float spawnRate;
	private bool canSpawn;
	private Vector3 spawn;
	
	void Start () 
	{
		canSpawn = false;
		Invoke("SpawnReset", spawnRate);
		rightHazard.SetActive(false);
		leftHazard.SetActive(false);
	}
	
	void Update () 
	{
		if (canSpawn == true)
		{
			canSpawn = false;
			Invoke("SpawnReset", spawnRate);
			
			// The int overload of Random.Range excludes the upper bound, so spawnSide is only ever
			// 1 or 2.
			int spawnSide = Random.Range(1,3);
			switch (spawnSide)
			{
				case 1:
					spawn = new Vector3(rightSpawn.transform.position.x,rightSpawn.transform.position.y, 0);
					Instantiate(train, spawn, Quaternion.identity);
					Invoke("ActivateLeft", 2f);
					Invoke("DeactivateLeft", 8f);
					break;
				case 2:
					spawn = new Vector3(leftSpawn.transform.position.x,leftSpawn.transform.position.y, 0);
					Instantiate(train, spawn, Quaternion.identity);
					Invoke("ActivateRight", 2f);
					Invoke("DeactivateRight", 8f);
					break;
			}
		}
	}
	
	void SpawnReset()
	{
		canSpawn = true;
	}
	
	void ActivateRight()
	{
		rightHazard.SetActive(true);
	}
	
	void DeactivateRight()
	{
		rightHazard.SetActive(false);
	}
	
	void ActivateLeft()
	{
		leftHazard.SetActive(true);
	}
	
	void DeactivateLeft()
	{
		leftHazard.SetActive(false);
	}
}
