/*
 * Spins its object one degree per physics step around the z axis and every 0.15 seconds spawns one
 * of three effect prefabs at a random point near its position.
 */
using UnityEngine;

public class DeathrayEffectSpawner : MonoBehaviour {

    public GameObject effect1;
    public GameObject effect2;
    public GameObject effect3;
    private float timer;
    private float angle1 = 0;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // angle1 keeps growing, and Euler reads it in degrees, so 360 steps make one full turn.
        angle1++;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle1));
        
        if (timer < Time.time)
        {
            timer = Time.time + 0.15f;
            Vector3 pos = new Vector3(transform.position.x + Random.Range(-0.4f,0.5f), transform.position.y + Random.Range(-0.5f,0.3f), 0);
            // Integer Random.Range excludes its upper bound, so this picks 1, 2 or 3 with equal
            // chance.
            switch (Random.Range(1,4))
            {
                case 1:
                    Instantiate(effect1, pos, Quaternion.identity);
                break;

                case 2:
                Instantiate(effect2, pos, Quaternion.identity);
                    break;

                case 3:
                Instantiate(effect3, pos, Quaternion.identity);
                    break;

                default:
                    Debug.Log("DeathrayEffectSpawner has a problem");
                    break;
            }
        }
	}
}
