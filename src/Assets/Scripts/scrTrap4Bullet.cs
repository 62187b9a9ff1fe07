/*
 * Objects at x >= 0 are mirrored; after invoketimer seconds, the trap plays its sound, enables its
 * collider and flies toward x = 0 for a positive bulletSpeed. It is destroyed after six times
 * invoketimer.
 */
using UnityEngine;

public class scrTrap4Bullet : MonoBehaviour {

	public float invoketimer;
	public float bulletSpeed;
	float speed;
	public GameObject efekti;
	// Use this for initialization
	void Start()
	{
		if(gameObject.transform.position.x >= 0){
		Vector3 theScale = transform.localScale;
		theScale.x *= -1f;
		transform.localScale = theScale;
		}
		Invoke("Istriggered", invoketimer);
		Destroy(gameObject, invoketimer*6);
		GetComponent<Collider2D>().enabled = false;
	}
	
	void Istriggered ()
	{
		GetComponent<AudioSource>().Play();
		GetComponent<Collider2D>().enabled = true;
		if(gameObject.transform.position.x <= 0){
		GetComponent<Rigidbody2D>().velocity = new Vector2(bulletSpeed,0);
	    }else{
		GetComponent<Rigidbody2D>().velocity = new Vector2(-bulletSpeed,0);
		}
		
	}
	
	
	
}
