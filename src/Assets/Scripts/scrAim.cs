/*
 * Drives one player's aiming reticle: it follows the parent player, turns from the right stick or
 * from keys, and fires once the cooldown runs out. Until a parent is set, Update looks for the
 * player matching this object's name; afterwards each frame moves the reticle onto the player,
 * lets shootBullet tick the cooldown and read fire input, then applies aim input. Fire runs in two
 * phases, and OnPhotonSerializeView carries the rotation to remote copies.
 */
using UnityEngine;

public class scrAim : Photon.MonoBehaviour
{
    public GameObject bulletPrefab;
    public GameObject DeathBulletPrefab;
    private GameObject pauseControl;
    /// <summary>
    /// Lowered by 0.5 on each shootBullet call and set to 20 by every shot, so recharging takes 40
    /// frames in which the player is alive and the countdown is gone.
    /// </summary>
    public float coolDown = 0f;
    public float bulletSpeed;
    /// <summary>
    /// xValue and yValue stay 0 in this class, so every shot spawns exactly at the reticle
    /// position.
    /// </summary>
    private float yValue;
    private float xValue;
    public GameObject parent;
    public bool DeadlyshotBuff;
    private bool controller;
    public bool aimShoot;
    private BuffIcons bufficons;
    /// <summary>
    /// Right-stick dead zone: an axis must pass +0.5 or -0.5 before the stick aims, or fires in
    /// aimShoot mode.
    /// </summary>
    private float offset = 0.5f;
    private float angle;
    private PlayerMovement pMov;
    public bool duelAim;
    private ScreenShake ss;
    private SpriteRenderer aimRend;
    private GameObject countDown;
    private bool visible;
    private AudioSource audio;
    public AudioClip a_shoot;
    /// <summary>
    /// Player 1 input names by default; Start and the parent search in Update swap in the _2 names
    /// for Player2.
    /// </summary>
    private string RXAxis = "R_XAxis_1";
    private string RYAxis = "R_YAxis_1";
    private string Shoot = "TriggersR_1";

    void Start()
    {
        pauseControl = GameObject.Find("PauseControl");
        audio = GetComponent<AudioSource>();
        ss = Camera.main.GetComponent<ScreenShake>();
        if (parent)
        {
            pMov = parent.GetComponent<PlayerMovement>();
            controller = pMov.Controller;
            // Only online, Player2's speed is negated, which flips the push Fire applies along
            // -transform.right.
            if (parent.name == "Player2" && !PhotonNetwork.offlineMode)
            {
                bulletSpeed *= -1;
            }
        }
        // While this countdown object exists, the reticle stays hidden and shootBullet is not
        // called; once it is destroyed, the reference compares equal to null.
        countDown = GameObject.Find("Canvas/BeginCount");
        aimRend = gameObject.GetComponentInChildren<SpriteRenderer>();
        if (parent != null)
        {
            if (parent.name == "Player2")
            {
                RXAxis = "R_XAxis_2";
                RYAxis = "R_YAxis_2";
                Shoot = "TriggersR_2";
            }
        }
    }

    /// <summary>
    /// transf makes the ownership transfer below a one-time request, made on the first frame that
    /// has a parent.
    /// </summary>
    private bool transf = false;
    private Quaternion rot;

    void Update()
    {
        // This uses the visible value left from the previous frame, since it is recomputed below,
        // and shows the reticle only for keyboard players.
        if (visible && controller == false)
        {
            aimRend.enabled = true;
        }
        else
        {
            aimRend.enabled = false;
        }
        if (countDown == null)
        {
            visible = true;
        }
        else
        {
            visible = false;
        }
        // Remote copies only mirror the rotation received in OnPhotonSerializeView; the input
        // branches below require photonView.isMine or offline mode.
        if (!photonView.isMine && !PhotonNetwork.offlineMode)
        {
            transform.rotation = receivedRot;
        }
        if (parent != null)
        {
            transform.position = parent.transform.position;

            if (!transf && !PhotonNetwork.offlineMode)
            {
                // The aim view is handed to whoever owns the parent player's view, so that client
                // passes the isMine checks and streams the rotation.
                photonView.TransferOwnership(parent.GetPhotonView().ownerId);
                transf = true;
            }
            // A dead player or a running countdown skips shootBullet, so the cooldown also stops
            // ticking.
            if (pMov.dead == false && countDown == null)
            {
                shootBullet();
            }
            else
            {
                visible = false;
            }

            if (!pauseControl.GetComponent<PauseControl>().GameIsPaused)
            {
                if (controller)
                {
                    // In aimShoot mode, pushing the stick past the dead zone both aims and fires
                    // whenever coolDown is at 0, without the trigger.
                    if (aimShoot == true)
                    {
                        if (Input.GetAxis(RXAxis) > offset || Input.GetAxis(RXAxis) < -offset || Input.GetAxis(RYAxis) > offset || Input.GetAxis(RYAxis) < -offset)
                        {
                            if (photonView.isMine || PhotonNetwork.offlineMode)
                            {
                                // The angle is atan2 of stick Y over negated stick X, in degrees;
                                // stick (1, 0) gives atan2(0, -1) = 180, so transform.right points
                                // left and -transform.right, the direction Fire pushes, points
                                // right.
                                angle = Mathf.Atan2(Input.GetAxis(RYAxis), -Input.GetAxis(RXAxis)) * Mathf.Rad2Deg;
                                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                if (coolDown < 0f){
                                    coolDown = 0;
                                    }

                                if (coolDown <= 0)
                                {
                                    Fire(false, new Vector3 (transform.position.x + xValue, transform.position.y + yValue, transform.position.z), Quaternion.identity);
                                    gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
                                }
                            }
                        }
                    }
                    else if (Input.GetAxis(RXAxis) > offset || Input.GetAxis(RXAxis) < -offset || Input.GetAxis(RYAxis) > offset || Input.GetAxis(RYAxis) < -offset)
                    {
                        if (photonView.isMine || PhotonNetwork.offlineMode)
                        {
                            angle = Mathf.Atan2(Input.GetAxis(RYAxis), -Input.GetAxis(RXAxis)) * Mathf.Rad2Deg;
                            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                        }
                    }

                }
                else
                {
                    // Keyboard aiming: Player2 turns with W and S, Player1 with the up and down
                    // arrows.
                    if (parent.name == "Player2")
                    {
                        if (photonView.isMine || PhotonNetwork.offlineMode)
                        {
                            // duelAim snaps 90 degrees per key press; otherwise a held key turns 5
                            // degrees each frame, so the turn rate follows the frame rate.
                            if (duelAim)
                            {
                                if (Input.GetKeyDown(KeyCode.W))
                                {
                                    angle -= 90f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                                else if (Input.GetKeyDown(KeyCode.S))
                                {
                                    angle += 90f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                            }
                            else
                            {
                                if (Input.GetKey(KeyCode.W))
                                {
                                    angle -= 5f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                                else if (Input.GetKey(KeyCode.S))
                                {
                                    angle += 5f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                            }
                        }
                    }
                    if (parent.name == "Player1")
                    {
                        if (photonView.isMine || PhotonNetwork.offlineMode)
                        {
                            if (duelAim)
                            {
                                if (Input.GetKeyDown(KeyCode.UpArrow))
                                {
                                    angle -= 90f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                                else if (Input.GetKeyDown(KeyCode.DownArrow))
                                {
                                    angle += 90f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                            }
                            else
                            {
                                if (Input.GetKey(KeyCode.UpArrow))
                                {
                                    angle -= 5f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                                else if (Input.GetKey(KeyCode.DownArrow))
                                {
                                    angle += 5f;
                                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                                }
                            }
                        }
                    }

                }
            }
        }
        else if (GameObject.Find("Player1") && this.name == "player1Aim" || GameObject.Find("Player2") && this.name == "player2Aim")
        {
            if (this.name == "player1Aim")
            {
                parent = GameObject.Find("Player1");
            }
            else if (this.name == "player2Aim" && GameObject.Find("Player2"))
            {
                parent = GameObject.Find("Player2");
            }
            // The rest of this one-time setup copies the player's Controller flag, takes duelAim
            // from SceneManager's flag for that player and finds the matching buff icon panel.
            pMov = parent.GetComponent<PlayerMovement>();
            controller = pMov.Controller;
            duelAim = parent.name == "Player1" ? SceneManager.player1DuelAim : SceneManager.player2DuelAim;

            if (parent)
            {
                if (parent.name == "Player1")
                {
                    bufficons = GameObject.Find("GameController/P1BuffIcons").GetComponent<BuffIcons>();
                }
                else if (parent.name == "Player2")
                {
                    bufficons = GameObject.Find("GameController/P2BuffIcons").GetComponent<BuffIcons>();
                }
                if (gameObject.name == "player2Aim")
                {
                    RXAxis = "R_XAxis_2";
                    RYAxis = "R_YAxis_2";
                    Shoot = "TriggersR_2";
                }
            }
        }
    }


    /// <summary>
    /// Runs once per Update, only while the player is alive and the countdown is gone. It ticks
    /// coolDown toward 0, then, when unpaused and at 0, fires on the right trigger for controllers,
    /// H for keyboard Player2 or keypad 3 for keyboard Player1.
    /// </summary>
    void shootBullet()
    {

        if (coolDown > 0f){
            coolDown -= 0.5f;
        }

        if (coolDown < 0f){
            coolDown = 0f;
        }

        if (coolDown <= 0)
        {
            if (controller == false)
            {
                aimRend.enabled = true;
            }
            if (!pauseControl.GetComponent<PauseControl>().GameIsPaused)
            {
                if (controller == true)
                {
                    // GetAxis must read exactly 1, so a partly pressed trigger does not fire;
                    // holding it fires again each time coolDown reaches 0.
                    if (Input.GetAxis(Shoot) == 1)
                    {
                        Fire(false, new Vector3(transform.position.x + xValue, transform.position.y + yValue, transform.position.z), Quaternion.identity);
                        aimRend.enabled = false;
                    }
                }
                else
                {
                    if (parent.name == "Player2")
                    {
                        if (photonView.isMine || PhotonNetwork.offlineMode)
                        {
                            if (Input.GetKeyDown(KeyCode.H))
                            {
                                Fire(false, new Vector3(transform.position.x + xValue, transform.position.y + yValue, transform.position.z), Quaternion.identity);
                                aimRend.enabled = false;
                            }
                        }
                    }
                    if (parent.name == "Player1")
                    {
                        if (photonView.isMine || PhotonNetwork.offlineMode)
                        {
                            if (Input.GetKeyDown(KeyCode.Keypad3))
                            {
                                Fire(false, new Vector3(transform.position.x + xValue, transform.position.y + yValue, transform.position.z), Quaternion.identity);
                                aimRend.enabled = false;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // While cooling down, the reticle is marked hidden, which Update applies on the next
            // frame.
            visible = false;
        }
    }

    /// <summary>
    /// With sent false (from input), online owners create a networked Shot or ShotDeadly and send
    /// this RPC with sent true to all clients through the server; otherwise it calls itself with
    /// sent true directly. The sent-true branch finds or creates the shot, names it, pushes it and
    /// restarts the cooldown.
    /// </summary>
    [RPC]
    void Fire(bool sent, Vector3 pos, Quaternion rot)
    {
        audio.clip = a_shoot;
        audio.Play();
        if (sent)
        {
            if (DeadlyshotBuff == false)
            {
                if(PhotonNetwork.offlineMode)
                {
                    bPrefab = Instantiate(bulletPrefab, pos, rot) as GameObject;
                }
                else
                {
                    // Online, the sent-true branch creates nothing; it takes the first PhotonView
                    // named Shot(Clone) owned by this view's owner, looking for the networked copy
                    // the sent-false call made.
                    bPrefab = System.Array.Find(FindObjectsOfType<PhotonView>(), v => v.name == "Shot(Clone)" && v.ownerId == photonView.ownerId).gameObject;
                }
                // The new name, such as Player1_Shot, is what scrDestroyShot compares against the
                // opposing player's name; it also drops the (Clone) name, so later searches skip
                // this shot.
                bPrefab.name = parent.name + "_Shot";
                bPrefab.GetComponent<Rigidbody2D>().AddForce(-transform.right * bulletSpeed);
                coolDown = 20;
            }

            // A deadly shot uses the other prefab, consumes the buff after one shot and shakes the
            // camera; since the first branch leaves DeadlyshotBuff unchanged, only one of the two
            // blocks runs.
            if (DeadlyshotBuff)
            {
                if(PhotonNetwork.offlineMode)
                {
                    bPrefab = Instantiate(DeathBulletPrefab, pos, rot) as GameObject;
                }
                else
                {
                    bPrefab = System.Array.Find(FindObjectsOfType<PhotonView>(), v => v.name == "ShotDeadly(Clone)" && v.ownerId == photonView.ownerId).gameObject;
                }
                bPrefab.name = parent.name + "_DeadlyShot";
                bPrefab.GetComponent<Rigidbody2D>().AddForce(-transform.right * bulletSpeed);
                coolDown = 20;
                DeadlyshotBuff = false;
                ss.Shake(0.02f, 0.2f, 0.2f);
            }
        }

        if (!sent)
        {
            if(!PhotonNetwork.offlineMode && photonView.isMine)
            {
                if (DeadlyshotBuff == false)
                {
                    bPrefab = PhotonNetwork.Instantiate("Shot", pos, rot, 0);
                }
                if(DeadlyshotBuff == true)
                {
                    bPrefab = PhotonNetwork.Instantiate("ShotDeadly", pos, rot, 0);
                }
                photonView.RPC("Fire", PhotonTargets.AllViaServer, true, pos, rot);
            }
            else
            {
                Fire(true, pos, rot);
            }
            // Each fire input, on either path, switches off the parent's deathray object.
            parent.GetComponent<PlayerMovement>().deathray.SetActive(false);
        }
    }

    GameObject bPrefab;

    Quaternion receivedRot;

    /// <summary>
    /// Online, the owner writes its rotation on each serialization and other clients read it into
    /// receivedRot; offline, nothing is written or read.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(!PhotonNetwork.offlineMode)
        {
            if (stream.isWriting)
            {
                stream.SendNext(transform.rotation);
            }
            else
            {
                receivedRot = (Quaternion)stream.ReceiveNext();
            }
        }
    }

}
