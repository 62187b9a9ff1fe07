/*
 * Every 0.2 seconds, moves this effect to a random offset around a point just below its parent and
 * turns it by a random 10 to 49 degrees either way; it requires a parent transform.
 */
using UnityEngine;

public class UppercutEffect : MonoBehaviour {

	Vector3 startPos;
	float timer;
	float angle;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		
		// timer holds the next allowed time; starting at 0, it lets the first FixedUpdate act.
		if (timer < Time.time ) {
			timer = Time.time + 0.2f;
			
			startPos = new Vector3(transform.parent.position.x, transform.parent.position.y - 0.24f, 0);
			
			transform.position = startPos;
			transform.position = new Vector3(transform.position.x + Random.Range(-0.4f,0.5f), transform.position.y + Random.Range(-0.5f,0.3f), 0);
			float t = Random.Range(10, 50);
			switch(Random.Range(1,3))
			{
				case 1:
					angle = angle + t;
					break;
				case 2:
					angle = angle - t;
					break;
			}
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
	
	}
}
