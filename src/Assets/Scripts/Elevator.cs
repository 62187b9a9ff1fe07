/*
 * Moves a platform between its start point and the Target object's position, faster while the trap
 * is active, and carries players by parenting them to it while they are in its trigger. Direction
 * flips only on a periodic check, raised every 4 seconds or every second with the trap active, and
 * only if the platform is exactly at an end, so it waits at each end until the next check.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {

    private Vector3 TargetPosition, StartingPosition;

    public GameObject Target, Player1, Player2, Deathzone;
    public bool goingBack, trapActive;

    private float normalSpeed, angrySpeed, delay = 4, angryDelay = 1;
    

    bool checker;
    
    // Use this for initialization
    void Start () {
        StartingPosition = transform.position;
        TargetPosition = Target.transform.position;

        checker = false;

        normalSpeed = 4;
        angrySpeed = 10;

        Invoke("StartChecker", delay);

        // The players are looked up by name here, replacing any references set in the Inspector.
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");

        // Starts with the trap off and its Deathzone disabled, so Deathzone must be assigned.
        TrapDeactivate();
    }
	
	// Update is called once per frame
	void Update () {
        if(checker == true)
        {
            checker = false;
            // The next interval is chosen from trapActive at check time, so toggling the trap
            // changes the wait only after the check already scheduled.
            if(trapActive)
            {
                Invoke("StartChecker", angryDelay);
            }
            else
            {
                Invoke("StartChecker", delay);
            }
            
            // MoveTowards stops exactly on its goal, so a platform that has arrived matches these
            // end positions.
            if(transform.position == TargetPosition)
            {
                goingBack = true; 
            }
            else if(transform.position == StartingPosition)
            {
                goingBack = false;
            }
        }

        if (goingBack == false)
        {
            if (trapActive)
            {
                float step = angrySpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, TargetPosition, step);
            }
            else
            {
                float step = normalSpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, TargetPosition, step);
            }
        }
        else if(goingBack == true)
        {
            if (trapActive)
            {
                float step = angrySpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, StartingPosition, step);
            }
            else
            {
                float step = normalSpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, StartingPosition, step);
            }
        }
	}

    public void TrapActivate()
    {
        trapActive = true;
        Deathzone.SetActive(true);
    }

    public void TrapDeactivate()
    {
        trapActive = false;
        Deathzone.SetActive(false);
    }

    void StartChecker()
    {
        checker = true;
    }

    void OnTriggerStay2D(Collider2D player)
    {
        if (player.name == "Player1")
        {
            // Reparenting on every stay makes the player move with the platform; players are
            // matched by collider name, so their objects must carry these names.
            Player1.transform.parent = null;
            Player1.transform.parent = gameObject.transform;
        }
        if (player.name == "Player2")
        {
            Player2.transform.parent = null;
            Player2.transform.parent = gameObject.transform;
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
