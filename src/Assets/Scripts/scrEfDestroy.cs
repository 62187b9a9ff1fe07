/*
 * Destroys its object destroyTimer seconds after it starts.
 */
using UnityEngine;

public class scrEfDestroy : MonoBehaviour {

	public float destroyTimer;
	
	void Start () 
	{
		Destroy(gameObject, destroyTimer);
	}
}
