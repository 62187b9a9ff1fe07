using UnityEngine;

public class PlayerMovement2 : Photon.MonoBehaviour {
	// Use this for initialization
	PlayerMovement playerMovement;
	
	void Awake () { //script reference
		playerMovement = GetComponent<PlayerMovement>();
	}
	
	void Start () {
		if(photonView.isMine && !PhotonNetwork.offlineMode){
			playerMovement.enabled = true;
			playerMovement.SetIsRemotePlayer(!photonView.isMine); //negation on the value, so if owned by the player she is NOT remote
		}
	}
	
	/// <summary>
	/// The owner writes its position; other clients store it as the target for Update.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if(!PhotonNetwork.offlineMode){
			if(stream.isWriting) {
				//send OWN info over the network
				stream.SendNext(this.transform.position);
			} else { //receive info from OTHER players and store data
				
				correctPlayerPos = (Vector3)stream.ReceiveNext();
				appliedInitialUpdate = true;
				//remote player objects are not controllable, but their data is updated here in the script
			}		
		}
	}
	
	private bool appliedInitialUpdate;
	
	// Update is called once per frame
	private Vector3 correctPlayerPos = Vector3.zero;
	
	void Update () {
		// appliedInitialUpdate keeps remote copies from easing toward Vector3.zero before the
		// first packet arrives.
		if(!photonView.isMine && !PhotonNetwork.offlineMode && appliedInitialUpdate){ 
		    float pingD = Vector3.Distance(transform.position,correctPlayerPos);
		    
		    // A gap over 4 units snaps. Smaller gaps are eased by Time.deltaTime*15 per frame; at
		    // 60 fps that is about 25% of the gap.
		    if(pingD > 4f){
				transform.position = correctPlayerPos;
			}else {
				transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime*15);
			}
		}
		
	}
}
