/*
 * Spins a sawblade each physics step and grows it from its spawn scale up to a size cap. After
 * Deactivate, it shrinks the blade and destroys it. The size and rate are chosen by the
 * instantiated prefab name, so objects with other names only spin.
 */
using UnityEngine;

public class SahaAnsaScript : MonoBehaviour {

	bool isActive;

	public int speed = 15;
	float sSize = 0.35f;
	float sSpeed = 0.004f;
	float bSize = 0.9f;
	float bSpeed = 0.008f;
    
	// Use this for initialization
	void Start () {
		isActive = true;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.Rotate(Vector3.forward * speed);

		if (isActive) {
			//scaling if active
			if (name == "trap_sawblade_big(Clone)") {
				// Big blades grow 0.008 per step until they reach 0.9, which takes about 113 steps
				// from zero.
				if (transform.localScale.x < bSize && transform.localScale.y < bSize) {
					Vector3 scale = transform.localScale;
					scale.x = scale.x + bSpeed;
					scale.y = scale.y + bSpeed;
					transform.localScale = scale;
				}
			}
			if (name == "trap_sawblade_small(Clone)") {
				if (transform.localScale.x < sSize && transform.localScale.y < sSize) {
					Vector3 scale = transform.localScale;
					scale.x = scale.x + sSpeed;
					scale.y = scale.y + sSpeed;
					transform.localScale = scale;
				}
			}
		} else if (!isActive) {
			//scaling animation goes backwards when deactivated and it's destroyed
			if (name == "trap_sawblade_big(Clone)") {
				Vector3 scale = transform.localScale;
				scale.x = scale.x - bSpeed;
				scale.y = scale.y - bSpeed;
				transform.localScale = scale;
				// Destruction happens once x falls to 0.1, so the shrink never has to reach zero
				// scale.
				if (scale.x <= 0.1f)
					Destroy (gameObject);
			}
			if (name == "trap_sawblade_small(Clone)") {
				Vector3 scale = transform.localScale;
				scale.x = scale.x - sSpeed;
				scale.y = scale.y - sSpeed;
				transform.localScale = scale;
				if (scale.x <= 0.1f)
					Destroy (gameObject);
			}
		}
	}

	public void Deactivate() {
		isActive = false;
		// Strips the Hazard component at once, before the shrink finishes.
		Destroy (gameObject.GetComponent<Hazard>());
	}
}
