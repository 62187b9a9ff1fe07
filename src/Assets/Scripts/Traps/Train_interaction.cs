/*
 * Parents a player to this train while it stays in the trigger, so it rides along, unless that
 * player's PlayerMovement reports Immunity; leaving the trigger detaches it.
 */
using UnityEngine;

public class Train_interaction : MonoBehaviour {

	public GameObject Player1;
	public GameObject Player2;
	
	// Use this for initialization
	void Start () {
		Player1 = GameObject.Find("Player1");
		Player2 = GameObject.Find("Player2");
	}
	
	void OnTriggerStay2D(Collider2D player) 
	{
		// Players are matched by the collider's object name, which must be exactly Player1 or
		// Player2 for a branch to run.
		if (player.name == "Player1") 
		{
			if (Player1.GetComponent<PlayerMovement>().Immunity == true)
			{	
				Player1.transform.parent = null;
			} 
			else 
			{
				Player1.transform.parent = null;
				Player1.transform.parent = gameObject.transform;
			}
		}
		
		if (player.name == "Player2") 
		{
			if (Player2.GetComponent<PlayerMovement>().Immunity == true)
			{
				Player2.transform.parent = null;
			} 
			else 
			{
				Player2.transform.parent = null;
				Player2.transform.parent = gameObject.transform;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D player) 
	{
		if (player.name == "Player1") 
		{
			Player1.transform.parent = null;
		}
		
		if (player.name == "Player2") 
		{
			Player2.transform.parent = null;
		}
	}
}
