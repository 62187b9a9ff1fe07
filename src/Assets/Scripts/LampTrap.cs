/*
 * While active, switches death zones on in alternating groups on a five-second cycle: zones 5 and
 * 7, then 1, 6 and 8. Each group stays lit for four seconds, leaving a one-second gap when all
 * zones are off.
 */
using UnityEngine;

public class LampTrap : MonoBehaviour {

	public GameObject Deathzone1;
	public GameObject Deathzone5;
	public GameObject Deathzone6;
	public GameObject Deathzone7;
	public GameObject Deathzone8;

	private bool active;
	private float timer;
	private bool switcher;

	void Start () {
		Deathzone1.SetActive(false);
		Deathzone5.SetActive(false);
		Deathzone6.SetActive(false);
		Deathzone7.SetActive(false);
		Deathzone8.SetActive(false);
		active = false;
		timer = Time.time;
		switcher = false;
	}
	
	void Update () {
		// timer starts at the Start time, so the first Activate(true) lights a group on the next
		// frame unless a cycle has already pushed timer ahead.
		if (active && timer <= Time.time) {
			timer = Time.time + 5.0f;

			if (switcher) {
				Deathzone1.SetActive(true);
				Deathzone6.SetActive(true);
				Deathzone8.SetActive(true);
				
				Invoke("Deactivate1", 4.0f);
				Invoke("Deactivate6", 4.0f);
				Invoke("Deactivate8", 4.0f);
				switcher = false;
			} else if (!switcher)
			{
				Deathzone5.SetActive(true);
				Deathzone7.SetActive(true);
				
				Invoke("Deactivate5", 4.0f);
				Invoke("Deactivate7", 4.0f);
				switcher = true;
			}
		}
	}

	public void Deactivate1(){
		Deathzone1.SetActive(false);
	}

	public void Deactivate5(){
		Deathzone5.SetActive(false);
	}

	public void Deactivate6(){
		Deathzone6.SetActive(false);
	}

	public void Deactivate7(){
		Deathzone7.SetActive(false);
	}
	public void Deactivate8(){
		Deathzone8.SetActive(false);
	}

	/// <summary>
	/// Resetting switcher makes each activation start with zones 5 and 7; deactivating stops new
	/// groups, but pending Invoke calls still switch lit zones off.
	/// </summary>
	public void Activate(bool value){
		active = value;
		switcher = false;
	}
}
