using UnityEngine;

public class TitleButtonGibs : MonoBehaviour {

	public GameObject gibSpawner;

	private GameObject c;

	private bool pressed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While pressed is true, a new gib spawner is created every frame.
		if (pressed == true) {
			c = Instantiate(gibSpawner, transform.position, Quaternion.identity) as GameObject;
			c.SendMessage("Rocks");
		}
	}

}
