/*
 * Sets up a short visual effect from the string given to theStart and destroys it half a second
 * later. sparkle and elec fire Animator triggers, and lightning shows the Lightning sprite. speed1
 * and speed2 copy the current sprite and color of Player1's or Player2's PlayerSprite child,
 * mirrored to their facing, as an afterimage that FixedUpdate fades.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
    
    private float fadeTime = 1.5f;
    private Animator anim;
    private SpriteRenderer eSprite;
    private SpriteRenderer pSprite;
    private Color col;
    private bool speed;
    public Sprite Lightning;
	// Use this for initialization
	private void theStart(string ef) {
        anim = GetComponent<Animator>();
        eSprite = GetComponent<SpriteRenderer>();

        switch (ef)
        {
            case "sparkle":
                //Reborn sparkle
                anim.SetTrigger("sparkle");

                break;

            case "elec":
                //Circle shock
                anim.SetTrigger("elec");
                break;

            case "speed1":
                //OOO speed
                anim.enabled = false;

                pSprite = GameObject.Find("Player1/PlayerSprite").GetComponent<SpriteRenderer>();

                // A negative x scale means the player is mirrored, so the copy is flipped to face
                // the same way.
                if(GameObject.Find("Player1").transform.localScale.x < 0)
                {
                    Flip();
                }

                eSprite.sprite = pSprite.sprite;
                eSprite.color = pSprite.color;
                speed = true;
                break;
            case "speed2":
                //OOO speed

                anim.enabled = false;

                pSprite = GameObject.Find("Player2/PlayerSprite").GetComponent<SpriteRenderer>();

                if (GameObject.Find("Player2").transform.localScale.x < 0)
                {
                    Flip();
                }

                eSprite.sprite = pSprite.sprite;
                eSprite.color = pSprite.color;
                speed = true;
                break;
            case "lightning":
                anim.enabled = false;
                eSprite.sprite = Lightning;
                break;

            default:
                Debug.Log("ef parameter " + ef + " is not valid.");
                break;
        }
        // Scheduled for every ef value, unknown ones included, so once theStart runs the object
        // lasts 0.5 seconds.
        Destroy(this.gameObject, 0.5f);
    }

    // Update is called once per frame
    void FixedUpdate ()
    {
        if (speed == true)
        {
            col = eSprite.color;

            // Alpha is divided by fadeTime each physics step: 1 becomes about 0.67, then 0.44,
            // then 0.30, so the afterimage fades within a few steps.
            eSprite.color = new Vector4(col.r, col.g, col.b, col.a / fadeTime);
        }
    }

    void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
