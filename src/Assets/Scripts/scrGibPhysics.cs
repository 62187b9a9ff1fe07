/*
 * Scatters a gib with a random spin rate, angle and push, then destroys it after 3 seconds;
 * objects named blood or dust are made kinematic, shifted up to 3 units, and fade instead.
 */
using UnityEngine;

public class scrGibPhysics : MonoBehaviour {
	public float VSpeed;
	public float HSpeed;
	float rotation = 350f;
	float fadeTime = 1.025f;
	Rigidbody2D rbody;
	Color col;
	SpriteRenderer gSprite;
	// Use this for initialization
	void Start () {
		gSprite = GetComponent<SpriteRenderer>();
		rotation = Random.Range(0f, rotation);
		if (gameObject.name == "blood" || gameObject.name == "dust")
		{
			gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			transform.Translate(new Vector3(Random.Range(0f,3f),Random.Range (0f,3f),0));
		}
		Destroy(gameObject,3f);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,Random.Range(0,360)));
		
		rbody = GetComponent<Rigidbody2D>();
		
		rbody.AddForce(Vector2.up * Random.Range(-VSpeed,VSpeed*1.5f));
		rbody.AddForce(Vector2.right * Random.Range(-HSpeed,HSpeed));
	}
	
	void FixedUpdate () {
		if (gameObject.name == "blood" || gameObject.name == "dust")
		{
			col = gSprite.color;
			// Dividing alpha by 1.025 each physics step keeps about 0.975 of it; after 50 steps
			// about 0.29 of the starting alpha remains.
			gSprite.color = new Vector4(col.r, col.g, col.b, col.a/fadeTime);
		}
		transform.Rotate(Vector3.forward * Time.deltaTime * rotation);
	}
}
