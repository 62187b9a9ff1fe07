/*
 * Jitters its object around the position captured at Start for a set time. It jumps to a new
 * random offset every speed seconds and snaps back to that position when the time ends.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

	Vector3 originalPos;
	float speed;
	float range;
	float duration;
	float speedT;
	bool shaking;

	public float defSpeed = 0.04f;
	public float defRange = 0.04f;
	public float defDuration = 0.2f;

	void Start () {
		originalPos = gameObject.transform.position;
	}

	void Update () {
		if (shaking) {
			if (Time.time < duration) {
				if (Time.time > speedT) {
					transform.position = originalPos;
					transform.Translate(new Vector3(Random.Range (-range, range), Random.Range (-range, range), 0));
					speedT = speed + Time.time;
				}
			} else {
				transform.position = originalPos;
				shaking = false;
			}
		}
	}

	public void Shake (float Speed, float Range, float Duration) {
		speed = Speed;
		range = Range;
		// Stored as an absolute end time, so a new call restarts the shake. The defaults give
		// about five jumps: 0.2 seconds at one jump per 0.04 seconds.
		duration = Duration + Time.time;
		shaking = true;
	}
	public void Shake() {
		speed = defSpeed;
		range = defRange;
		duration = defDuration + Time.time;
		shaking = true;
	}
}
