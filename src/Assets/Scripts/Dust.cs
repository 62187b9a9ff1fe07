/*
 * Sends a dust puff in a straight line for 0.4 seconds, then destroys it.
 */
using UnityEngine;

public class Dust : MonoBehaviour
{
    float speed;
    float rotation;
    // Use this for initialization
    void Start()
    {
        speed = 4;
        // Angles from 0.1 to 2.9 radians are below pi, so each puff heads upward; at speed 4 it
        // covers about 1.6 units before it is removed.
        rotation = Random.Range(0.1f, 2.9f);
        Invoke("Destroy", 0.4f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 newPos = new Vector2(transform.position.x, transform.position.y);
        newPos += new Vector2(Mathf.Cos(rotation) * speed * Time.deltaTime, Mathf.Sin(rotation) * speed * Time.deltaTime);


        transform.position = newPos;
    }

    void Destroy()
    {
        Destroy(gameObject);
    }
}
