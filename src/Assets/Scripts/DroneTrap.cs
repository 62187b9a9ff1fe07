/*
 * While active, launches a pair of missiles every two seconds, one from each spawn point, and aims
 * each at one of five deathzone objects chosen at random. The deathzones start switched off.
 * Activate and Deactivate only gate new volleys; missiles already launched keep flying toward
 * their DroneMissile goals. The last chosen zone stays in chosen across volleys, so consecutive
 * targets always differ, including the first target of a volley and the last of the one before.
 */
using UnityEngine;

public class DroneTrap : MonoBehaviour {
    public GameObject Deathzone2;
    public GameObject Deathzone3;
    public GameObject Deathzone4;
    public GameObject Deathzone9;
    public GameObject Deathzone10;
    public GameObject missileSpawn1;
    public GameObject missileSpawn2;
    public GameObject missile1;
    public GameObject missile2;

    bool active;
    float timer;
    int chosen;
	// Use this for initialization
	void Start () {
        // timer is already due at start, so the first volley fires as soon as the trap is active.
        timer = Time.time;
        active = false;
        Deathzone2.SetActive(false);
        Deathzone3.SetActive(false);
        Deathzone4.SetActive(false);
        Deathzone9.SetActive(false);
        Deathzone10.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if(active == true)
        {

            if (timer < Time.time)
            {
                GameObject missileprefab = (GameObject)Instantiate(missile1, new Vector2(missileSpawn1.transform.position.x, missileSpawn1.transform.position.y), Quaternion.identity);
                GameObject missileprefab2 = (GameObject)Instantiate(missile2, new Vector2(missileSpawn2.transform.position.x, missileSpawn2.transform.position.y), Quaternion.identity);
                // Each volley schedules the next one 2 seconds later; timer is not touched while
                // inactive, so reactivating fires at once if 2 seconds have passed since the last
                // volley.
                timer = Time.time + 2f;
                // i only advances when a fresh zone is drawn, so the loop keeps drawing until it
                // has two targets; i = 0 aims the first missile and i = 1 the second.
                for(int i = 0; i<2; )
                {
                    // Integer Random.Range excludes 6, giving 1 to 5, which map to Deathzone2,
                    // Deathzone3, Deathzone4, Deathzone9 and Deathzone10 in that order.
                    int randomInt = Random.Range(1, 6);
                    // Example: if the last target was 3, a draw of 3 is thrown away and redrawn; a
                    // draw of 5 is accepted and becomes the value the next draw must differ from.
                    if (chosen != randomInt)
                    {
                        chosen = randomInt;
                        switch (randomInt)
                        {
                            case 1:
                                if (i == 0)
                                {
                                    missileprefab.GetComponent<DroneMissile>().SetGoal(Deathzone2);
                                }
                                else
                                {
                                    missileprefab2.GetComponent<DroneMissile>().SetGoal(Deathzone2);
                                }
                                break;
                            case 2:
                                if (i == 0)
                                {
                                    missileprefab.GetComponent<DroneMissile>().SetGoal(Deathzone3);
                                }
                                else
                                {
                                    missileprefab2.GetComponent<DroneMissile>().SetGoal(Deathzone3);
                                }
                                break;
                            case 3:
                                if (i == 0)
                                {
                                    missileprefab.GetComponent<DroneMissile>().SetGoal(Deathzone4);
                                }
                                else
                                {
                                    missileprefab2.GetComponent<DroneMissile>().SetGoal(Deathzone4);
                                }
                                break;
                            case 4:
                                if (i == 0)
                                {
                                    missileprefab.GetComponent<DroneMissile>().SetGoal(Deathzone9);
                                }
                                else
                                {
                                    missileprefab2.GetComponent<DroneMissile>().SetGoal(Deathzone9);
                                }
                                break;
                            case 5:
                                if (i == 0)
                                {
                                    missileprefab.GetComponent<DroneMissile>().SetGoal(Deathzone10);
                                }
                                else
                                {
                                    missileprefab2.GetComponent<DroneMissile>().SetGoal(Deathzone10);
                                }
                                break;
    
                            default:
                                Debug.Log("something something drone problem");
                                break;
                        }
                    i++;
                    }
                }
            }
        }
	}

    public void Activate()
    {
        active = true;
    }

    public void Deactivate()
    {
        active = false;
    }

    void ActivateDeathzone(GameObject deathzone)
    {
        
    }
}
