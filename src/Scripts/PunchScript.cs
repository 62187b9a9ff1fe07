using UnityEngine;

/// <summary>
/// Hit box on a player's child object. PlayerMovement.pawnch enables it, and it disables itself
/// after Duration. The opponent is chosen from the parent's name.
/// </summary>
public class PunchScript : MonoBehaviour {
	
	public float Force; //punch force
	public float Duration; //punch active duration
	private float punchActive; //punch active time
	public GameObject parent;
	
	
	[HideInInspector]
	public bool BuffPunch = false; // one punch kill buff
	
	public GameObject PunchEf;
	
	private BuffIcons bufficons;
	private GameObject variableManager;
	
	private float forceHandicap;
	
	Rigidbody2D rbody;
	
	private PlayerMovement pscr; //script reference to other player
	private PlayerMovement ownPscr;
	
	private ScreenShake ss;
	private Vector3 PunchAirPos;
	
	private AudioSource audio;
	public AudioClip a_punchhit;

	/// <summary>
	/// Runs on every activation, so each punch gets a fresh Duration window.
	/// </summary>
	void OnEnable() { //activates punch length timing
		punchActive = Time.time + Duration;
	}
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		ss = Camera.main.GetComponent<ScreenShake>();
		variableManager = GameObject.Find("VariableManager(Clone)");
	}
	
	// Update is called once per frame
	void Update () {
		if(!bufficons && !ownPscr){ //if not in icon mode, finding the correct player objects
			if(transform.parent.name == "Player1"){
				ownPscr = GameObject.Find("Player1").GetComponent<PlayerMovement>();
			}
			if(transform.parent.name == "Player2"){
				ownPscr = GameObject.Find("Player2").GetComponent<PlayerMovement>();
			}
		}
		// Opponent references are refreshed every frame, but only while an object named "Player2"
		// exists.
		if(GameObject.Find("Player2")){ //failsafe if this is left in the scene in icon mode, no errors
		
			if(transform.parent.name == "Player1"){ //connecting scripts where other player is player 2
				pscr = GameObject.Find("Player2").GetComponent<PlayerMovement>();
				rbody = GameObject.Find("Player2").GetComponent<Rigidbody2D>();
			}
	
			if(transform.parent.name == "Player2"){ //same for player 2
				pscr = GameObject.Find("Player1").GetComponent<PlayerMovement>();
				rbody = GameObject.Find("Player1").GetComponent<Rigidbody2D>();
			}
		}
		
		gameObject.transform.position = parent.transform.position; //position at the player object
		
		

		// When the owner is not closeToGround, more than 2.5 units up, the box sits 0.8 above the
		// player for the air punch.
		if(!ownPscr.closeToGround){ //if player is in the air, move the punch above his head
			PunchAirPos = parent.transform.position; //moving punch over the player
			PunchAirPos.y += 0.8f;
			gameObject.transform.position = PunchAirPos;
		}
		
		if(Time.time > punchActive){ //if punch duration is exceeded, deactivate the punch
			gameObject.SetActive(false);
		} 
	}
	
	
	void OnTriggerEnter2D(Collider2D other){
		
		// A hit needs a resolved opponent who is not immune.
		if(pscr && !pscr.Immunity){ //no use without a script that can host a punched/shot object script functions
			if(transform.parent.name == "Player1"){ //if the punch is owned by player1
				if(other.gameObject.name == "Player2"){ //and if hes touching player2
					
					Instantiate(PunchEf, other.gameObject.transform.position, gameObject.transform.localRotation); //spawn a blood effect
				
					
					// The opponent's horizontal velocity is cleared first, so the knockback does
					// not add to existing motion.
					rbody.velocity = ((new Vector3(0, rbody.velocity.y)));
					
					
					
					audio.clip = a_punchhit; //playing punch sound
					audio.Play();
					
	
				ss.Shake();				
						
					// Push direction follows the sign of the puncher's X scale, which Flip
					// toggles. Example: Force 400 with forceHandicap 0 pushes 400 sideways and 100
					// upward on a normal hit.
					if(transform.parent.localScale.x > 0f){ //pushing him toward the punch direction
						rbody.AddForce(Vector3.left * (Force + (forceHandicap * 100))); //In application is left, because its inverted
					}else{
						rbody.AddForce(Vector3.right * (Force + (forceHandicap * 100)));
					}
					
					// The buffed uppercut is used up by a single hit and switches off the owner's
					// uppercut visual.
					if(BuffPunch){ //if buffpunch - add way more jump up
						ss.Shake(0.02f, 0.2f, 0.2f);
						rbody.AddForce(Vector3.up * Force * 1.5f);
						BuffPunch = false; //deactivate buff after use
						ownPscr.DeActivateUppercut();
					}else{
					rbody.AddForce(Vector3.up * (Force + (forceHandicap * 100)) / 4); //simple jump
					}
				}
			
			
			}
			
			if(transform.parent.name == "Player2"){ //same for player 2
				if(other.gameObject.name == "Player1"){ //if touching player1...
					
					Instantiate(PunchEf, other.gameObject.transform.position, gameObject.transform.localRotation);
					

					
					rbody.velocity = ((new Vector3(0, rbody.velocity.y)));
					
					
					audio.clip = a_punchhit;
					audio.Play();
					
					ss.Shake();
					
					if(transform.parent.localScale.x > 0f){ //pushes him in the correct direction
						rbody.AddForce(Vector3.left * (Force + (forceHandicap * 100)));
					}else{
						rbody.AddForce(Vector3.right * (Force + (forceHandicap * 100)));
					}
					
					if(BuffPunch){ //if buff punch active...
						ss.Shake(0.02f, 0.2f, 0.2f);
						rbody.AddForce(Vector3.up * (Force + (forceHandicap * 100)) * 1.5f); //jump stronger
						BuffPunch = false; //deactivate buff
						ownPscr.DeActivateUppercut();
					}else{
						rbody.AddForce(Vector3.up * (Force + (forceHandicap * 100)) / 4); //normal jump
					}
				}
			}
			
			
			
		}
		
	}

}
