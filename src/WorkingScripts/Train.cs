/*
 * Moves a train horizontally from whichever side it spawns on toward and past x = 0, and disables
 * one of its two zones depending on that side. It is destroyed after 10 seconds; at a trainSpeed
 * of 5 it travels 50 units.
 */
using UnityEngine;

public class Train : MonoBehaviour {

	public GameObject frontZone;
	public GameObject backZone;

	public float trainSpeed;

	bool right;

	// Use this for initialization
	void Start () {
		if (transform.position.x > 0) {
			right = true;
			backZone.SetActive (false);
		} else {
			right = false;
			frontZone.SetActive (false);
		}
		Invoke ("TrainCrash", 10);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = this.transform.position;
		if (right == true) {
			pos.x = pos.x - trainSpeed * Time.deltaTime;
		} else {
			pos.x = pos.x + trainSpeed * Time.deltaTime;
		}
		this.transform.position = pos;
	}

	void TrainCrash(){
		Destroy (gameObject);
	}
}
