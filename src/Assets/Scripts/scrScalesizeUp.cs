/*
 * Grows its object by one unit of scale per frame and lowers sprite alpha by fadevalue, until it
 * is destroyed after destroyTimer seconds.
 */
using UnityEngine;

public class scrScalesizeUp : MonoBehaviour {

	public float destroyTimer;
	public float fadevalue;
	
	// Use this for initialization
	void Start () 
	{
		Destroy(gameObject, destroyTimer);
	}
	
	void Update () 
	{
		transform.localScale += new Vector3(1f,1f,0f);
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
		sr.color -= new Color(0,0,0, fadevalue);
	}
}
