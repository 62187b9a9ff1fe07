/*
 * Animates a short-lived effect: it detaches from its parent, stretches and drifts upward each
 * physics step with its alpha driven by SmoothDamp, and destroys itself after half a second.
 */
using UnityEngine;

public class DeathrayEffects : MonoBehaviour {
    float timer;
    float fadeTime;
    float fadeSpeed;
    SpriteRenderer sprite;
    Color col;

	// Use this for initialization
	void Start ()
    {
        sprite = GetComponent<SpriteRenderer>();
        col = sprite.color;
        gameObject.transform.parent = null;
        timer = 0.5f;
    fadeSpeed= 255;
    fadeTime= 0.5f;
        Invoke("Destroyer", timer);   
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        // fadeSpeed is passed by ref, so SmoothDamp rewrites it every step and the resulting alpha
        // changes from step to step.
        float alphaa = Mathf.SmoothDamp(0f, 0 , ref fadeSpeed, fadeTime);
        transform.localScale += new Vector3(0, 0.1f, 0);
        transform.position += new Vector3(0, 0.02f, 0);
        sprite.color = new Vector4(col.r, col.g, col.b, alphaa);
        col = sprite.color;
        
        
	}

    void Destroyer()
    {
        Destroy(gameObject);
    }
}
