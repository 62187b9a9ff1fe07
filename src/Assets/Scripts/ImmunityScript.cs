using UnityEngine;

public class ImmunityScript : MonoBehaviour {
	public float spinSpeed;
	private float behindAngle;
	private float frontAngle;
	
	public GameObject behind;
	public GameObject front;
	
	private PlayerMovement pMov;
	private SpriteRenderer fRend;
	private SpriteRenderer bRend;

	void Start(){
		pMov = GetComponentInParent<PlayerMovement> ();
		fRend = behind.GetComponent<SpriteRenderer>();
		bRend = front.GetComponent<SpriteRenderer> ();
	}

	void FixedUpdate(){
		if (pMov.dead) {
			fRend.enabled = false;
			bRend.enabled = false;
		} else {
			fRend.enabled = true;
			bRend.enabled = true;
		}
		behindAngle += spinSpeed;
		behind.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, behindAngle));
		frontAngle -= spinSpeed;
		front.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, frontAngle));
	}
}
