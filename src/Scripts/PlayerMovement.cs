using UnityEngine;



/// <summary>
/// Which player this drives depends on the GameObject name "Player1" or "Player2". The name selects
/// input axes, aim object, the opponent's punch and shot tags, and who scores on death.
/// </summary>
public class PlayerMovement : Photon.MonoBehaviour
{    
	private bool isRemotePlayer;
	public string pName;
	
	public GameObject Effects;
	private GameObject ef;
	
	public void SetIsRemotePlayer(bool val){
		isRemotePlayer = val;
	}
	
	public bool CanMove {
	get { return canMove; }
	set { canMove = value; }
	}
	
	private bool Grounded {
	get { return grounded; }
	set { grounded = value; }
	}
	

	public float normalMovementSpeed;
	private float MovementSpeed;
	public float JumpForce;
		
	private float deadZone = 0.1f;
	private float HorizontalInput;
	
	public float ShotForce; //the recoil
	
	public float fireRate; //time between punch animations
	public float punchRate; //time in seconds between punches
	
	private float nextFire;
	private float nextPunch;


		
	public GameObject punch;
	public float punchDelay; //punch animation plays the actual punch
	
	public float stunDelay; //delay between shot-stun and getting back to normal
	
	private bool canMove = true;
	
	private Vector2 left;
	private Vector2 right;
	public float slowDownWhileJumping = 0.8f; //how fast the player can walk while he's not grounded
	
	private bool jumpvariable;
	public float hopjumpvalue; //the value at which he's gravity gets applied when the jump button goes up
	private Rigidbody2D rbody;
	
	private bool facingRight;
	
	private bool speedBuff = false;
	
	private float speedBuffSpeed;
	
	private PunchScript punchscr;
	private scrAim aimscr;
	
	public bool stickJump = false;
	
	private int rand;
	
	public Vector3 startPosition;	
	public float groundRadius = 0.5f;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	[HideInInspector]
	public bool grounded = true;
	
	private Animator anim;
	public GameObject pSprite;
	private Color normalColor;
	
	private string PunchButton = "RB_1";
	private string LXAxis = "L_XAxis_1";
	private string LYAxis = "L_YAxis_1";
	private string JumpButton = "LB_1";
	

	
	public bool Controller = true; //true if using controller, false if using KB+M
    private bool Jump;
    private bool JumpUp;
    private bool Punch;
    private bool Left;
    private bool Right;
	
	[HideInInspector]
	public bool Immunity = false;
	
	private GibSpawner gs;
	public GameObject gibSpawner;
	private GameObject c;
	private ScreenShake sshake;
	
	private Hazard haz;
	

	private float jumpDeadZone = 0.5f;
	
	[HideInInspector]
	public bool closeToGround = true;
	
	private bool walk = false;
	
	private AudioSource audio;
	public AudioClip[] a_jump;
	public AudioClip a_punch;
	public AudioClip a_shoothit;
	
	void DeActivateImmunity(){
	    Immunity = false;
		immunity.SetActive(false);
	}
	
	[HideInInspector]
	public bool send = false;
	
	//PHOTON RELATED
	[HideInInspector]	
	public bool dead = false;
	private bool gibs;
	
	public GameObject audioPlay;
	private GameObject a;
	
	void Start () {
		Controller = ChooseLevel.Controller; //the input chosen in the menu
		pCtrl = GameObject.Find("GameController/PauseControl").GetComponent<PauseControl>();
		
		audio = GetComponent<AudioSource>();
		
		if(PhotonNetwork.offlineMode){
			gameObject.active = false;	
		}
		
		name = pName;
		immunity.SetActive(false);
		uppercut.SetActive(false);
		deathray.SetActive(false);
		rbody = GetComponent<Rigidbody2D>(); //ref to rigidbody		
		gs = GameObject.Find("Container").GetComponent<GibSpawner>();
		sshake = Camera.main.GetComponent<ScreenShake>();
		haz = GameObject.Find("Container").GetComponent<Hazard>();
		
		normalColor = pSprite.GetComponent<SpriteRenderer>().color;
		startPosition = transform.position;
		anim = pSprite.GetComponent<Animator>(); //gets animator component
		punchscr = punch.GetComponent<PunchScript>();
	    // The defaults above are Player1's controller inputs; only an object named exactly
	    // "Player2" gets the _2 axes and player2Aim.
	    if(gameObject.name == "Player2"){ //changing inputs for player2
      		 aimscr = GameObject.Find("GameController/player2Aim").GetComponent<scrAim>();
			PunchButton = "RB_2";
			LXAxis = "L_XAxis_2";
			LYAxis = "L_YAxis_2";
			JumpButton = "LB_2";
		}else{
		     aimscr = GameObject.Find("GameController/player1Aim").GetComponent<scrAim>();
		}
		
		// Computed once here, so later changes to normalMovementSpeed do not change the buffed
		// value. Example: normalMovementSpeed 5 gives 10.
		speedBuffSpeed = normalMovementSpeed * 2;
		
	}
	

	
	void pawnch(){//activates punch object to check for a punch
		punch.gameObject.SetActive(true);
	
	}

	void canMoveAgain() {//called when the "stun" wears off
	if(photonView.isMine){
		canMove = true;
	}
	
	}
	
	void DeActivateSpeedBuff(){
		speedBuff = false;
	}

    private PauseControl pCtrl;
	// Update is called once per frame
	void Update () {
		
	

		//Speed Buff Calls 

		if(speedBuff == true){
	
			if (!pCtrl.GameIsPaused) {
				MovementSpeed = speedBuffSpeed;

				ef = Instantiate(Effects, transform.position, Quaternion.identity) as GameObject;
				if(gameObject.name == "Player1")
					ef.SendMessage("theStart","speed1");
				else
					ef.SendMessage("theStart","speed2");
			}
		}else{
			MovementSpeed = normalMovementSpeed;
		}
		
		//Speed Buff Calls End
		
		if(photonView.isMine){ //if this is your own player object
			// walk is set only on the owned object; remote copies receive it in
			// OnPhotonSerializeView, and the Animator is fed either way.
			if(Left | Right | ((Input.GetAxis(LXAxis)!= 0))){
				walk = true;
			}else{
				walk = false;
			}
		}
		
		anim.SetBool("Walking", walk);

		
		if(!Controller ){
			if(gameObject.name == "Player2"){
				 Jump = Input.GetKeyDown("f");
				 JumpUp = Input.GetKeyUp("f");
        		 Punch = Input.GetKeyDown("g");
			     Left = Input.GetKey("a");
        		 Right = Input.GetKey("d");

			}else  if(gameObject.name == "Player1"){
				Jump = Input.GetKeyDown(KeyCode.Keypad1);
				JumpUp = Input.GetKeyUp(KeyCode.Keypad1);
        		Punch = Input.GetKeyDown(KeyCode.Keypad2);
			    Left = Input.GetKey("left");
        	    Right = Input.GetKey("right");  
			}
							// If both keys are held, Left wins: Right is cleared first, so the
							// next check never sees Right true.
							if (Left)	Right = false;
			if (Right)	Left = false;
		}
		if(canMove == true){ //if you're not stunned		
			anim.SetBool("Knockback", false);
		}else{
			anim.SetBool("Knockback",true);
		}
			anim.SetFloat("YSpeed", rbody.velocity.y);
		
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Punch") || anim.GetCurrentAnimatorStateInfo(0).IsName("PunchAir")){
			 anim.SetBool("Punching", true);
		}else{
			 anim.SetBool("Punching",false);
		}
		if(canMove){
		// Input is read only for the owned object or offline; remote copies are moved by
		// PlayerMovement2 and by RPCs.
		if(((photonView.isMine || PhotonNetwork.offlineMode))  ){							  
			
			if (!dead && !pCtrl.GameIsPaused) {
				
				if(((Input.GetButtonDown(PunchButton)) && Controller) || 
					Punch && !Controller){ //if user presses punch...
					
					if (Time.time > nextPunch) { //if user hasn't just punched...			
				Punchh();
						}
				}
						
				if (((Input.GetAxis(LXAxis) > deadZone || Input.GetAxis(LXAxis)  < -deadZone) && Controller ) || 
					((Left || Right) && !Controller )) { //If user is using horizontal movement
					
					if(Controller){
						if(Input.GetAxis(LXAxis) > deadZone){ //if pushing to the right
							if (!grounded) { //if in air
								HorizontalInput = slowDownWhileJumping; //move at the slow jump speed value
							}else{ //if player is grounded
								HorizontalInput = 1f; //player moves normally
							}
						}
				
						if(Input.GetAxis(LXAxis) < deadZone){ //if joystick is moved to the left
							if (!grounded) { //if in air
								HorizontalInput = -slowDownWhileJumping; //move at the slow jump speed value
							}else{ //if player is grounded
								HorizontalInput = -1f; //player moves normally
							}
						}
					}else if(!Controller && Left){
						if (!grounded) { //if in air
								HorizontalInput = -slowDownWhileJumping; //move at the slow jump speed value
							}else{ //if player is grounded
								HorizontalInput = -1f; //player moves normally
							}
						
					}else if(!Controller && Right){
						if (!grounded) { //if in air
								HorizontalInput = slowDownWhileJumping; //move at the slow jump speed value
							}else{ //if player is grounded
								HorizontalInput = 1f; //player moves normally
							}
						
					}
				
					
					// Only X is replaced, so gravity and jump forces keep acting on Y. Example:
					// airborne HorizontalInput 0.8 times MovementSpeed 5 gives 4 units per second.
					rbody.velocity = (new Vector3(HorizontalInput * MovementSpeed, rbody.velocity.y));
				
					if((Input.GetAxis(LXAxis) > deadZone && !facingRight && Controller) || (Right && !Controller && !facingRight)){//if he's pushing to the right and is facing left
						Flip(); //flip
					}else if((Input.GetAxis(LXAxis) < deadZone && facingRight && Controller) || (Left && !Controller && facingRight)){ // if he's pushing left and is facing right
						Flip();
					}
				
				}else{ //if he's not pushing horizontally
					HorizontalInput = 0.0f;
					// Horizontal velocity stops at once. Knockback pushes survive only because
					// this whole block is skipped while canMove is false.
					rbody.velocity = (new Vector3(0,rbody.velocity.y)); //stop
				}
					
			if (!stickJump)
				{
						if((Input.GetButtonDown(JumpButton) && Controller) || Jump && !Controller){ //if he presses jump
							if(grounded){ //and if he's on the ground				
								audio.clip = a_jump[Random.Range(0, a_jump.Length)];
								audio.Play();
								// jumpvariable marks a 0.4 s rising window; releasing jump inside
								// it cuts the jump short below.
								jumpvariable = true; //momentarily allow no gravity
								 rbody.AddForce (Vector3.up * JumpForce);
								Invoke("releaseJump",0.4f);
							}	
						}
				}
				
				if(stickJump && ((Input.GetAxis(LYAxis) < -jumpDeadZone) && grounded && !jumpvariable) ){
						jumpvariable = true; //momentarily allow no gravity
						 // The stick jump uses JumpForce minus a fixed 490. !jumpvariable keeps it
						 // from firing again each frame while the stick stays held.
						 rbody.AddForce (Vector3.up * (JumpForce-490));
						Invoke("releaseJump",0.4f);
				}

				
				if((Input.GetButtonUp(JumpButton) && Controller) || JumpUp && !Controller){ //if he lets go of the jump button
					if(jumpvariable){	//and if the NO-GRAVITY variable applies
						if(!grounded){	// and if he's not on the ground
							if(rbody.velocity.y >= 0.0f){ //and if he's going up, not down
								// Applied only while still rising, so releasing the button during
								// a fall changes nothing. X velocity is zeroed as well.
								rbody.velocity = (new Vector3(0,hopjumpvalue)); //switch to different gravity so he's falls faster
								jumpvariable = false;							//no longer has NO-GRAVITY VARIABLE
							}
						}
					}
			}
			
			
			}
			}
			}
		
		// Rays are cast from groundCheck plus and minus groundRadius, so standing with only one
		// edge on a ledge still counts as grounded.
		left = new Vector2(groundCheck.position.x + groundRadius, groundCheck.position.y); //left raycast edge
		right = new Vector2(groundCheck.position.x - groundRadius, groundCheck.position.y); //right raycast edge
		
		
		// 0.25 units decides grounded; 2.5 units decides closeToGround, which selects the ground
		// or air punch.
		RaycastHit2D hitLeft = Physics2D.Raycast(left, -Vector2.up, 0.25f, whatIsGround); //is he grounded on the left		
		RaycastHit2D hitRight = Physics2D.Raycast(right, -Vector2.up, 0.25f, whatIsGround); //is he grounded on the right
		
		RaycastHit2D hitLeft25 = Physics2D.Raycast(left, -Vector2.up, 2.5f, whatIsGround); //same just 25% of the screen height
		RaycastHit2D hitRight25 = Physics2D.Raycast(right, -Vector2.up, 2.5f, whatIsGround);
		
		if(hitLeft || hitRight){
			grounded = true;
		}else{
		
		
		
			if(hitLeft25 || hitRight25){
				closeToGround = true;	
				grounded = false;
			}else{
				closeToGround = false;
				grounded = false;	
			}
		}
		
		anim.SetBool("Ground", grounded);
	}
	
	/// <summary>
	/// Flip toggles rather than setting a direction, so each client must see every call exactly
	/// once. The owner relays it buffered to others so late joiners replay the same sequence.
	/// Remote copies always flip; the owner is blocked only while airborne during the punch
	/// cooldown.
	/// </summary>
	[RPC]private void Flip (){ // flips player object for character to face to the side where he moves
		
		if(grounded || (Time.time > nextPunch) || (!photonView.isMine) ){
		facingRight = !facingRight;
		
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1;
		transform.localScale = Scaler;
		
		if(photonView.isMine && !PhotonNetwork.offlineMode){
			photonView.RPC("Flip", PhotonTargets.OthersBuffered);
			}
		}
	}
	

	
	public GameObject deathray;
	void OnTriggerEnter2D(Collider2D other){
		
		// Touching a wall, the ground or either player ends a stun, alongside the canMoveAgain
		// timer.
		if(!canMove){
			if(other.gameObject.tag == "Wall"){
				canMove = true;
			}else if(other.gameObject.tag == "Ground" || other.gameObject.name == "Player1" || other.gameObject.name == "Player2"){
				canMove = true;
			}
		}
		
		if(other.tag == "Buff"){ //if buff object
			// Only the master client, or an offline game, applies a buff; GrabBuff then relays it.
			if(PhotonNetwork.isMasterClient || PhotonNetwork.offlineMode){
			BuffReset(); //reset buff status
			GrabBuff(other.name); //grab new buff
			}
		}
		
		if(!Immunity) {
			
			if(this.gameObject.name == "Player1" && other.gameObject.tag == "Player2Punch"){ //deactivates horizontal movement temporarily
				canMove = false;
			}
			
			if(this.gameObject.name == "Player2" && other.gameObject.tag == "Player1Punch"){
				canMove = false;
			}
			
			if(this.gameObject.name == "Player1" && other.gameObject.name == "Player2_Shot"){
				
				audio.clip = a_shoothit;
				audio.Play();
				
				canMove = false;
				rbody.velocity = ((new Vector3(0,-5)));
					rbody.AddForce (Vector3.down * (ShotForce * 2));
				// The stun timer is scheduled only for grounded hits; airborne hits depend on the
				// trigger contacts above to end the stun.
				if(grounded){
				Invoke("canMoveAgain", stunDelay);
				}//calls canMoveAgain after "stunDelay" seconds
				
				
			}
			
			if(this.gameObject.name == "Player2" && other.gameObject.name == "Player1_Shot"){
		
				audio.clip = a_shoothit;
				audio.Play();
		
				canMove = false;
				rbody.velocity = ((new Vector3(0,-5)));
				rbody.AddForce(Vector3.down * ShotForce * 2); //adding some downward force
				
				if(grounded){
				Invoke("canMoveAgain", stunDelay);
				}//calls canMoveAgain after "stunDelay" seconds
				
				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Clears every buff so only one is active at a time. Immunity is not cleared here and keeps
	/// its own timer.
	/// </summary>
	private void BuffReset(){
		

		speedBuff = false;
		CancelInvoke("DeActivateSpeedBuff");
		punchscr.BuffPunch = false;
		uppercut.SetActive(false);
		deathray.SetActive(false);
		aimscr.DeadlyshotBuff = false;
	

	}
	
	public GameObject immunity;
	
	public GameObject uppercut;
	
	/// <summary>
	/// The master calls this directly and relays it buffered; receivers are not master, so they do
	/// not relay again. buff is the pickup object's name, so only these "(Clone)" names grant
	/// anything; any other name still spawns a gib spawner but gives no buff.
	/// </summary>
	[RPC]
	private void GrabBuff(string buff){ //contains all the buff information
		
		if(!PhotonNetwork.offlineMode){
		 if(PhotonNetwork.isMasterClient){
			photonView.RPC("GrabBuff", PhotonTargets.OthersBuffered, buff);
		 }
		}
		GameObject G = (GameObject)Instantiate(gibSpawner, transform.position, Quaternion.identity);

				
	 switch (buff)
	 {
		case "BuffSpeed(Clone)"://if he grabbed the speed buff
				G.SendMessage("BuffGibs","speed");
			speedBuff = true; //adding to control of Speed Buff calls from update
    		Invoke("DeActivateSpeedBuff", 5f);
 		break;
		
		case "BuffPunch(Clone)"://if he grabbed the 1-punch buff
				G.SendMessage("BuffGibs","punch");
			punchscr.BuffPunch = true; //activate 1-punch buff
		uppercut.SetActive(true);
		break;

		case "BuffShot(Clone)"://if he grabbed deadlyshot buff
				G.SendMessage("BuffGibs","ray");
			aimscr.DeadlyshotBuff = true; //activate deadlyshot buff
			deathray.SetActive(true);
		break;
		
		case "BuffImmunity(Clone)":
				G.SendMessage("BuffGibs","inv");
				ActivateImmunity(5f);
		break;
		
	 default:

		break;	
	 }
		// Every buff pickup in the scene is destroyed, not only the one touched.
		GameObject[] temp = GameObject.FindGameObjectsWithTag("Buff"); //destroy all buff icons on screen
		for (int i = 0; i <temp.Length; i++) {
			Destroy(temp[i]);
			
	 	}
	}
	
    public void DeActivateUppercut(){
		uppercut.SetActive(false);
		}
	
	/// <summary>
	/// Cancelling first means a second grab restarts the timer instead of leaving an earlier
	/// DeActivateImmunity to end it early.
	/// </summary>
	public void ActivateImmunity(float duration){
		Immunity = true;
		immunity.SetActive(true);
		CancelInvoke("DeActivateImmunity");
		Invoke("DeActivateImmunity", duration);
	}
	
	void releaseJump (){ //no gravity multiplier becomes false (activates gravity
		jumpvariable = false;
		}
	
		
		/// <summary>
		/// Read order must match write order: facingRight, then walk.
		/// </summary>
		void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if(!PhotonNetwork.offlineMode){
				if(stream.isWriting) { 	
				
					stream.SendNext(facingRight);
				
					stream.SendNext(walk);
				//send OWN info over the network
				} else { //receive info from OTHER players and store data
					 facingRight = (bool)stream.ReceiveNext();
				
						walk = (bool)stream.ReceiveNext();
				}	
			}
		}
	
	void Punchh(){ 


		  // The owner sends through the server to all, itself included, so every client runs
		  // PunchRPC once. Offline, or on a non-owned copy, it runs only locally.
		  if (photonView.isMine && !PhotonNetwork.offlineMode) { 
   			 photonView.RPC("PunchRPC", PhotonTargets.AllViaServer);
		   }else{
			PunchRPC();
		}

	}
	
	[RPC]void PunchRPC(){
		
		if(closeToGround){
					anim.Play("Punch");
		}else{
			anim.Play("PunchAir");
		}
				
		audio.clip = a_punch;
		audio.Play();
								
		// Example: fireRate 0.5 at Time.time 10 blocks the next punch until 10.5.
		nextPunch = Time.time + fireRate;	//next punch can be executed after FireRate is complete
			
		// The hit box turns on only after punchDelay so it lines up with the animation;
		// PunchScript turns it off after its Duration.
		Invoke("pawnch", punchDelay); //activates punch after punchdelay
		
	}
	
	/// <summary>
	/// die runs in two passes. When send is set, it clears send and reissues die: through the
	/// server to all clients if this is the master, otherwise locally. The second pass, with send
	/// false, performs the death once, and dead blocks any repeat.
	/// </summary>
	[RPC]
	public void die (string trap){
		
		if(!dead){
		
		if(!send){
		anim.SetBool("dead",true);
			dead = true;
				aimscr.DeadlyshotBuff = false;
				deathray.SetActive(false);
				punchscr.BuffPunch = false;
				uppercut.SetActive(false);
		DeActivateSpeedBuff();
		GetComponent<BoxCollider2D>().enabled = false;
		rbody.isKinematic = true;
		
		
		if(trap == "Lightning_s")
			trap = "Lightning";
		
		haz.destroyTraps();
		switch (trap)
	 {
		case "Acid":
			anim.SetTrigger("Acid");
			gibs = false;
			c = (GameObject)Instantiate(gibSpawner, transform.position, Quaternion.identity);
			c.SendMessage("Blood", this.gameObject.name);
			// Acid and Lightning wait 0.5 s for the death animation before Spawn; other traps
			// respawn at once. Acid shows blood but no gibs.
			Invoke("Spawn", 0.5f);
			
			
		    break;
		case"Lightning":
			anim.SetTrigger("Electrocuted");

			ef = Instantiate(Effects, transform.position, Quaternion.identity) as GameObject; //attachment effect
			ef.SendMessage("theStart","elec");
			gibs = true;
			Invoke("Spawn", 0.5f);
			
		    break;

		default:
		
			gibs = true;
			Spawn();
		break;	
	 }
		}
		
		if(send){
			
			if(!PhotonNetwork.offlineMode){
			 if(PhotonNetwork.isMasterClient)
		   {
			send = false;	
   			 photonView.RPC("die", PhotonTargets.AllViaServer,trap);
		   }else{
			 send = false;
				die(trap);
			}
			}else{
				send = false;
				die(trap);
			}
			
		
		}
		
		}
	}
	/// <summary>
	/// Runs once per death. An object named "Player2" gives Player1 3 points; any other name gives
	/// Player2 3 points.
	/// </summary>
	private void Spawn(){
		
		transform.parent=null; //unparent for the life of this script
				
		
		if(gibs){
		c = (GameObject)Instantiate(gibSpawner, transform.position, Quaternion.identity);
		c.SendMessage("InstantiateGib", this.gameObject.name);
		a = (GameObject)Instantiate(audioPlay, transform.position, Quaternion.identity);
		a.SendMessage("Play","gib");
		sshake.Shake();
		}
		
		if(name == "Player2"){
			scrScore.AddPlayer1Score(3);
		}else{
			scrScore.AddPlayer2Score(3);
		}
		
		pSprite.GetComponent<SpriteRenderer>().enabled = false;	
		transform.position = startPosition; //move player to the center	
		// For 1 s the player stays hidden, kinematic and without a collider at startPosition.
		Invoke("reActivate", 1f);	//respawn
	}
	
	
	private void reActivate(){
		dead = false;
		anim.SetBool("dead", false);
		GetComponent<BoxCollider2D>().enabled = true;
		rbody.isKinematic = false;
		pSprite.GetComponent<SpriteRenderer>().enabled = true;
		rbody.velocity = new Vector3(0,0);
		canMove = true;
	}		
	
}
