/*
 * Keeps the collider disabled for invoketimer seconds after Start, then enables it.
 */
using UnityEngine;

public class scrTrap1and2Delay : MonoBehaviour {

	public float invoketimer;
	
	void Start()
	{
		Invoke("Istriggered", invoketimer);
		GetComponent<Collider2D>().enabled = false;
	}
	
	void Istriggered ()
	{
		GetComponent<Collider2D>().enabled = true;
	}
	
	
	
}
