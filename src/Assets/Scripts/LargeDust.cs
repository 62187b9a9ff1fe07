/*
 * Moves a dust sprite away at 4 units per second, spins it, and destroys it after four seconds.
 */
using UnityEngine;

public class LargeDust : MonoBehaviour {
	private float speed;
	private float angle;
	private float rotation;
	private float fadeSpeed;
	private float fadeTime;
	private SpriteRenderer sprite;
	private Color col;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();		
		col = sprite.color;
		speed = 4f;
		fadeSpeed = 255f;
		fadeTime = 1f;
		// rotation is a heading in radians between 1 and 2, about 57 to 115 degrees, so the dust
		// always rises, drifting somewhat left or right.
		rotation = Random.Range(1f,2f);
		// Invoke by name calls the parameterless Destroy below, which removes the whole
		// GameObject.
		Invoke("Destroy", 4f);
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 pos = new Vector2(transform.position.x, transform.position.y);
		pos += new Vector2(Mathf.Cos(rotation)*speed*Time.deltaTime, Mathf.Sin(rotation)*speed*Time.deltaTime);
		transform.position = pos;
		// Spins 2 degrees per frame, so the spin rate depends on frame rate, unlike the
		// time-scaled movement.
		angle -= 2f;
		transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, angle));

		float a = Mathf.SmoothDamp(0f, 0f, ref fadeSpeed, fadeTime);
		sprite.color = new Vector4(col.r, col.g, col.b, a);
		col = sprite.color;
	}

	void Destroy(){
		Destroy(this.gameObject);
	}
}
