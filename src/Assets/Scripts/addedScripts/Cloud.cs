/*
 * Spawns a background cloud under the Container object with a random sprite, height and size,
 * drifts it left at a speed equal to its size, and destroys it past x = -20.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
    private float size;
    private Vector3 newSize;
    private SpriteRenderer rend;
    public Sprite[] cloudSprite;
    private float maxY = 7.5f;
    private float minY = 1.5f;
    private float minSize = 0.2f;

	// Use this for initialization
	void Start () {
        transform.parent = GameObject.Find("Container").transform;
	    rend = GetComponent<SpriteRenderer>();
        rend.sprite = cloudSprite[Random.Range(0, cloudSprite.Length)];

        transform.position = new Vector3(transform.position.x, Random.Range(minY, maxY), 0);
        size = Random.Range(minSize, 1.0f);

        newSize = new Vector3(size, size, size);
        transform.localScale = newSize;
        // Larger clouds get lower sorting orders and are drawn behind smaller ones: size 0.8 gives
        // -80, size 0.3 gives -30.
        rend.sortingOrder = Mathf.RoundToInt(size * 100) * -1;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        transform.Translate(new Vector3(Time.deltaTime * -size,0,0));

        if (transform.position.x < -20)
        {
            Destroy(this.gameObject);
        }
	}
}
