/*
 * Produces bursts of sprite debris from one gib prefab at this object's position; each spawn
 * clones the prefab and swaps in a randomly chosen sprite by part name. Blood, Rocks and
 * InstantiateGib emit fixed counts and then destroy the spawner, so each spawner serves one burst,
 * while BuffGibs leaves it alive. Body parts use the red or blue sprite sets according to the
 * player name passed in, while blood, organs, rocks and dust draw from sets shared by both
 * players.
 */
using UnityEngine;

public class GibSpawner : MonoBehaviour {

    private GameObject c;
    private Vector3 flip;
    public GameObject gib;
	private GameObject g;

    //blue sprites
    public Sprite[] b_head;
    public Sprite[] b_arm;
    public Sprite[] b_leg;
    public Sprite[] b_torso;

    //red sprites
    public Sprite[] r_head;
    public Sprite[] r_arm;
    public Sprite[] r_leg;
    public Sprite[] r_torso;

    //all blood, particles, and gibs
    public Sprite[] blood_b;
    public Sprite[] blood_s;
    public Sprite[] blood_d;
    public Sprite[] bone;
    public Sprite[] gut;
    public Sprite[] meat;
    public Sprite[] ray_gibs;
	public Sprite[] inv_gibs;
	public Sprite[] speed_gibs;
	public Sprite[] punch_gibs;
    public Sprite[] rocks;
    public Sprite dust;

    /// <summary>
    /// Each of the 8 passes adds one blood_b, one blood_s and one blood_d, 24 sprites in all; only
    /// the first two are moved to the Default sorting layer, so blood_d keeps the prefab's layer.
    /// </summary>
    public void Blood(string playerN)
    {
        for (int i = 0; i < 8; i++){

            //spawn blood sprites once
            c = spawnGib("blood_b", playerN);
            c.GetComponent<SpriteRenderer>().sortingLayerName = ("Default");

            //spawn blood sprites twice
            c = spawnGib("blood_s", playerN);
            c.GetComponent<SpriteRenderer>().sortingLayerName = ("Default");
            spawnGib("blood_d", playerN);
        }
        Destroy(this.gameObject);
    }

    public void Rocks()
    {
        //spawn rocks
        for(int i = 0; i < 15; i++){
            // The string "null" matches neither Player1 nor Player2, so only the shared rock and
            // dust cases apply.
            c = spawnGib("rock", "null");
            c.GetComponent<SpriteRenderer>().sortingLayerName = ("Default");
        }
        for (int i = 0; i < 5; i++)
        {
            c = spawnGib("dust", "null");
            c.GetComponent<SpriteRenderer>().sortingLayerName = ("Default");
        }

        Destroy(this.gameObject);
    }

    public void InstantiateGib(string playerN)
    {
        //spawn all body parts
        flip = new Vector3(-1, 1, 1);
        spawnGib("head", playerN);
        spawnGib("torso", playerN);
        spawnGib("arm", playerN);
        c = spawnGib("arm", playerN);
        c.transform.localScale = flip;
        spawnGib("leg", playerN);
        c = spawnGib("leg", playerN);
        c.transform.localScale = flip;

        //spawn other gibs, required to be red/blue
        for (int i = 0; i < 5; i++)
        {
            spawnGib("gut", playerN);
            spawnGib("bone", playerN);
            spawnGib("meat", playerN);
        }

        //spawn left-over blood, ammount required to be red/blue
        for (int i = 0; i < 5; i++)
        {
            spawnGib("blood_b", playerN);
            spawnGib("blood_s", playerN);
            spawnGib("blood_d", playerN);
        }

        //spawn bountifull amount of regular red blood
        for (int i = 0; i < 250; i++)
        {
            spawnGib("blood_d", playerN);
        }

        // By this point a call has produced 286 sprites: 6 limbs, 15 organ pieces, 15 mixed blood
        // and 250 extra blood_d.
        Destroy(this.gameObject);

    }

    /// <summary>
    /// One gib is spawned per entry of the matching array, in array order, so the array length sets
    /// the count; an unknown buff string spawns nothing.
    /// </summary>
    public void BuffGibs(string buff) {
        switch (buff) {
        case "ray":
            for (int i = 0; i < ray_gibs.Length; i++)
            {
                g = Instantiate(gib, transform.position, Quaternion.identity) as GameObject;
                SpriteRenderer p = g.GetComponent<SpriteRenderer>();
                p.sprite = ray_gibs[i];
            }
            break;

        case "inv":
            for (int i = 0; i < inv_gibs.Length; i++) {
                g = Instantiate(gib, transform.position, Quaternion.identity) as GameObject;
                SpriteRenderer p = g.GetComponent<SpriteRenderer>();
                p.sprite = inv_gibs[i];
            }
            break;

        case "speed":
            for (int i = 0; i < speed_gibs.Length; i++) {
                g = Instantiate(gib, transform.position, Quaternion.identity) as GameObject;
                SpriteRenderer p = g.GetComponent<SpriteRenderer>();
                p.sprite = speed_gibs[i];
            }
            break;

        case "punch":
            for (int i = 0; i < punch_gibs.Length; i++) {
                g = Instantiate(gib, transform.position, Quaternion.identity) as GameObject;
                SpriteRenderer p = g.GetComponent<SpriteRenderer>();
                p.sprite = punch_gibs[i];
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Returns the new clone, which is also left in the shared field g. Parts unknown to both
    /// switches, and body parts passed with any player name other than Player1 or Player2, keep the
    /// prefab's own sprite. A known part whose array is empty throws, since Random.Range(0, 0)
    /// returns 0.
    /// </summary>
    private GameObject spawnGib(string part, string player)
    {
		g = Instantiate(gib, transform.position, Quaternion.identity) as GameObject;
		SpriteRenderer p = g.GetComponent<SpriteRenderer>();
		
		//blue and red gibs
		if (player == "Player1") {
			switch (part) {
			case "head":
				p.sprite = r_head [Random.Range (0, r_head.Length)];
				break;
			case "arm":
				p.sprite = r_arm [Random.Range (0, r_arm.Length)];
				break;
			case "leg":
				p.sprite = r_leg [Random.Range (0, r_leg.Length)];
				break;
			case "torso":
				p.sprite = r_torso [Random.Range (0, r_torso.Length)];
				break;
			default:
				break;
			}
		} else if (player == "Player2") {

			switch (part) {
			case "head":
				p.sprite = b_head [Random.Range (0, b_head.Length)];
				break;
			case "arm":
				p.sprite = b_arm [Random.Range (0, b_arm.Length)];
				break;
			case "leg":
				p.sprite = b_leg [Random.Range (0, b_leg.Length)];
				break;
			case "torso":
				p.sprite = b_torso [Random.Range (0, b_torso.Length)];
				break;
			default:
				break;
			}
		} 
				
		//player independant gibs
		switch (part) {
		case "blood_b":
			p.sprite = blood_b [Random.Range (0, blood_b.Length)];
			// blood_b and blood_s clones are renamed blood and dust clones dust; other parts keep
			// the default clone name.
			g.name = "blood";
			break;
		case "blood_s":
			p.sprite = blood_s [Random.Range (0, blood_s.Length)];
			g.name = "blood";
			break;
		case "blood_d":
			p.sprite = blood_d [Random.Range (0, blood_d.Length)];
			break;
		case "bone":
			p.sprite = bone [Random.Range (0, bone.Length)];
			break;
		case "gut":
			p.sprite = gut [Random.Range (0, gut.Length)];
			break;
		case "meat":
			p.sprite = meat [Random.Range (0, meat.Length)];
			break;
		case "ray":
			p.sprite = ray_gibs [Random.Range (0, ray_gibs.Length)];
			break;
		case "inv":
			p.sprite = inv_gibs [Random.Range (0, inv_gibs.Length)];
			break;
		case "speed":
			p.sprite = speed_gibs [Random.Range (0, speed_gibs.Length)];
			break;
		case "punch":
			p.sprite = punch_gibs [Random.Range (0, punch_gibs.Length)];
			break;
		case "rock":
			p.sprite = rocks [Random.Range (0, rocks.Length)];
			break;
		case "dust":
			p.sprite = dust;
			g.name = "dust";
			break;
		default:
			break;
		}
		return g;
    }
}
