/*
 * Removes a shot after 4 seconds, or at once when it meets another shot or projectile (destroying
 * both) or reaches the opposing player, recognized by the name Fire gives it.
 */
using UnityEngine;

public class scrDestroyShot : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Invoke("DestroyObject", 4f);
	}
	
	void DestroyObject()
	{
		Destroy(gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other)
    {
		
        if (other.tag == "shot")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
        if (other.tag == "Projectile")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
		if (gameObject.name == "Player1_Shot" && other.name == "Player2")
        {
				Destroy(gameObject);
		}
		if (gameObject.name == "Player2_Shot" && other.name == "Player1")
        {
				Destroy(gameObject);
		}
    }
}
