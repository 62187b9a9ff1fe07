using UnityEngine;

/// <summary>
/// Draws the immunity effect as two sprites spun in opposite directions by spinSpeed degrees per
/// physics step, and hides both while the parent PlayerMovement reports the player dead. The angles
/// keep growing without wrapping, which Quaternion.Euler accepts.
/// </summary>
public class ImmunityScript : MonoBehaviour {
	public float spinSpeed;
	private float behindAngle;
	private float frontAngle;
	
	public GameObject behind;
	public GameObject front;
	
	private PlayerMovement pMov;
	private SpriteRenderer behindRend;
	private SpriteRenderer frontRend;

	void Start(){
		pMov = GetComponentInParent<PlayerMovement> ();
		behindRend = behind.GetComponent<SpriteRenderer>();
		frontRend = front.GetComponent<SpriteRenderer> ();
	}

	void FixedUpdate(){
		if (pMov.dead) {
			behindRend.enabled = false;
			frontRend.enabled = false;
		} else {
			behindRend.enabled = true;
			frontRend.enabled = true;
		}
		behindAngle += spinSpeed;
		behind.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, behindAngle));
		frontAngle -= spinSpeed;
		front.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, frontAngle));
	}
}
