/*
 * Destroys its object 2 seconds after Start through a delayed Invoke.
 */
using UnityEngine;

public class scrDestroyprefab : MonoBehaviour {
	private float timer = 2f;
	
	void Start () {
		Invoke("Destroy", timer);
	}

	void Destroy () 
	{
		Destroy(gameObject);
	}
}
