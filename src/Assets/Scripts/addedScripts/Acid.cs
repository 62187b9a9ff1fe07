/*
 * Builds a rising acid strip: the instance created from the trap_happo prefab renames itself Acid
 * and spawns 24 copies of the acid prefab side by side as its children, then rises to maxHeight
 * while scrolling its texture. Deactivate makes it sink back to its starting height and then
 * destroy itself along with its children.
 */
using UnityEngine;

public class Acid : MonoBehaviour
{
    public float speed;
    public float maxHeight;

    float spriteWidth;
    bool spawned;

    public GameObject acid;
    float startingPosY;
    bool isActive;
    GameObject child;
    Vector3 pos;

    // Use this for initialization
    void Start()
    {
		// Children are renamed Acid_s right after Instantiate, before their own Start runs, so
		// they fail this check and spawn nothing; Update also ignores anything not named Acid.
		if (name == "trap_happo(Clone)")
		{
			name = "Acid";
			isActive = true;

			SpriteRenderer sr = GetComponent<SpriteRenderer>();    
			spriteWidth = sr.sprite.bounds.size.x;

			startingPosY = gameObject.transform.localPosition.y;
			
			pos = transform.position;
			for (int i = 1; i < 25; i++)
			{
				CreateChild();
			}
		}
	}

	void CreateChild()
    {
        // Each child sits half a sprite width right of the last: with width 2 and x = 0, children
        // land at x = 1, 2, up to 24.
        pos = new Vector3(pos.x + (spriteWidth / 2), transform.position.y, 0);
		child = Instantiate(acid, pos, Quaternion.identity) as GameObject;
		child.transform.parent = transform;
		child.name = "Acid_s";

    }

    // Update is called once per frame
    void Update()
    {
        if (name == "Acid")
        {
            if (isActive)
            {
                if (gameObject.transform.localPosition.y < maxHeight)
                {
                    transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
                }



                float offset = Time.time * speed;
                GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0);
            }
            else if (!isActive)
            {
                if (gameObject.transform.localPosition.y > startingPosY)
                {
                    transform.Translate(Vector3.down * Time.deltaTime * speed, Space.World);
                }
                else
                {
                    Destroy(gameObject);
                }
            }


        }
	}

    public void Deactivate()
    {
        isActive = false;
		Destroy(GetComponent<ParticleSystem>());
    }
}
