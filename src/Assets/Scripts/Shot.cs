/*
 * Animates a projectile as three layers spinning at 1, -0.75 and 0.5 degrees per physics step. It
 * leaves a trail by spawning a shotTrace copy every 0.05 seconds, starting on the first step.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

	public GameObject layer1;
	public GameObject layer2;
	public GameObject layer3;
	public GameObject shotTrace;

	private float angle1 = 0, angle2 = 0, angle3 = 0;

	private float timer;
	// Update is called once per frame
	void FixedUpdate () {
		angle1 = angle1 + 1;
		layer1.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle1));
		angle2 = angle2 - 0.75f;
		layer2.transform.rotation = Quaternion.Euler(new Vector3 (0, 0, angle2));
		angle3 = angle3 + 0.5f;
		layer3.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle3));
		if (timer < Time.time) {
			timer = Time.time + 0.05f;
			InstantiateTrace ();
		}

	}

	void InstantiateTrace() {
		// Traces are placed at z 1 regardless of the shot's own depth.
		Instantiate (shotTrace, new Vector3(transform.position.x, transform.position.y, 1), Quaternion.identity); 
	}
}
