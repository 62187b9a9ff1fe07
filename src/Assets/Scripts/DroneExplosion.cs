/*
 * When a collider tagged Missile enters its trigger, removes the missile, switches on the linked
 * deathzone with its countdown, and bursts out three large and five small dust objects here.
 */
using UnityEngine;

public class DroneExplosion : MonoBehaviour {
    public GameObject Deathzone;
    public GameObject Dust;
    public GameObject LargeDust;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Missile")
        {
            Destroy(other.gameObject);
            Deathzone.SetActive(true);
            // OnActivation sets the switch-off time, and DeathzoneDeactivator disables the object
            // once Time.time passes it; without this call a stale time would turn the zone off on
            // the next physics step.
            Deathzone.GetComponent<DeathzoneDeactivator>().OnActivation();
            Instantiate(LargeDust, transform.position, Quaternion.identity);
            Instantiate(LargeDust, transform.position, Quaternion.identity);
            Instantiate(LargeDust, transform.position, Quaternion.identity);
        
            Instantiate(Dust, transform.position, Quaternion.identity);
            Instantiate(Dust, transform.position, Quaternion.identity);
            Instantiate(Dust, transform.position, Quaternion.identity);
            Instantiate(Dust, transform.position, Quaternion.identity);
            Instantiate(Dust, transform.position, Quaternion.identity);
        }
    }
}
