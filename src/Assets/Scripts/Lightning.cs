using UnityEngine;

public class Lightning : MonoBehaviour {

	public GameObject piece; //one piece of the bolt, with a Hazard and a trigger collider
	public GameObject audioPlay;
	public int length; //pieces in the whole bolt
	public float pieceLength;
	public float lifetime;

	private int count;
	private bool striking;
	private GameObject a;

	void resetCount () {
		count = 0;
	}

	void theStart () {
		a = Instantiate (audioPlay, transform.position, Quaternion.identity) as GameObject;
		a.SendMessage ("Play", "lightning");
		striking = true;
		Destroy (gameObject, lifetime);
	}

	//lays the pieces one after another from the spawn
	void FixedUpdate () {
		if (striking && count < length) {
			GameObject s = Instantiate (piece, transform.position + transform.rotation * (Vector3.down * pieceLength * count), transform.rotation) as GameObject;
			s.name = "Lightning_s";
			s.transform.parent = transform;
			count++;
		}
	}
}
