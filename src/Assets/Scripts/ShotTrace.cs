/*
 * Trail piece that detaches from any parent, spins, and shrinks 0.0175 per physics step, then
 * destroys itself once below 0.01. A unit-scale trace lasts about 57 steps.
 */
using UnityEngine;

public class ShotTrace : MonoBehaviour {

	private float angle1 = 0;

	void Start () {
		gameObject.transform.parent = null; 
	}

	// Update is called once per frame
	void FixedUpdate () {
		angle1 = angle1 + 1;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle1));
		if (transform.localScale.x != 0) {
			transform.localScale -= new Vector3(0.0175f, 0.0175f, 0);
		}
		if (transform.localScale.x < 0.01f) {
			Destroy (gameObject);
		}
	}

	void Destroyer() {
		Destroy (gameObject);
	}
}
