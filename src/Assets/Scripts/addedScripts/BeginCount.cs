/*
 * Runs the pre-match countdown 3, 2, 1, FIGHT! and brings in the players. Offline it spawns both
 * players locally and counts at once; online the master client starts counting when a second
 * player is in the room and network-spawns both players at zero. One second after FIGHT! it starts
 * the match timer and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeginCount : Photon.MonoBehaviour
{
	public GameObject player1;
	public GameObject player2;
	public GameObject matchTimer;
	[HideInInspector]
	public GameObject p1;
	[HideInInspector]
	public GameObject p2;

	Text textUI;
	int visibleSeconds = 3;
	bool started;
	GameObject p;

	// Use this for initialization
	void Start()
	{
		// timeScale is global and survives scene loads, and Invoke runs on scaled time, so it is
		// set to 1 for the countdown to tick.
		Time.timeScale = 1;
		textUI = GetComponent<Text>();

		if (PhotonNetwork.offlineMode)
		{
			Invoke("ReduceSeconds", 1);
			p1 = Instantiate(player1, new Vector3(8.5f, -2.3f, 0), Quaternion.identity) as GameObject;
			p2 = Instantiate(player2, new Vector3(-8.5f, -2.3f, 0), Quaternion.identity) as GameObject;
		}
	}

	// Update is called once per frame
	void Update()
	{
		HandleText();	

		if (PhotonNetwork.offlineMode == false)
		{
			if (started == false)
			{
				if (PhotonNetwork.playerList.Length > 1)
				{
					if (PhotonNetwork.isMasterClient)
					{
						Invoke("ReduceSeconds", 1);

						started = true;
					}
				}
			}
		}
	}

	public void ReduceSeconds()
	{
		visibleSeconds--;
		Invoke("ReduceSeconds", 1);
		if (visibleSeconds == 0)
		{
			if (PhotonNetwork.offlineMode)
			{
				activate();
			}
			else if (PhotonNetwork.offlineMode == false)
			{
				if (PhotonNetwork.isMasterClient)
				{
					p1 = PhotonNetwork.Instantiate("Player1", new Vector3(8.5f, -2.3f, 0), Quaternion.identity, 0);
					p2 = PhotonNetwork.Instantiate("Player2", new Vector3(-8.5f, -2.3f, 0), Quaternion.identity, 0);
					p2.GetPhotonView().TransferOwnership(2);
				}
			}
		}
		// Example: visibleSeconds goes 3, 2, 1, 0 (FIGHT!), then -1, which comes four seconds
		// after counting starts.
		if (visibleSeconds < 0)
		{
			matchTimer.GetComponent<scrTimer>().StartCounter();
			CancelInvoke("ReduceSeconds");
			Destroy(this.gameObject);
		}
	}

	[RPC]
	void activate()
	{
		p1.SetActive(true);
		p2.SetActive(true);

		if (PhotonNetwork.offlineMode == false)
		{
			if (PhotonNetwork.isMasterClient)
			{
				// OthersBuffered also keeps the call for players who join the room later.
				photonView.RPC("activate", PhotonTargets.OthersBuffered);
			}
		}
	}

	void HandleText()
	{
		if (visibleSeconds > 0)
		{
			textUI.text = visibleSeconds.ToString();
		}
		else
		{
			textUI.text = "FIGHT!";
		}
	}
}
