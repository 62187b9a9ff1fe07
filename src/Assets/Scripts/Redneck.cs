/*
 * While active, fires a two-stage laser attack every eight seconds. TakeAim draws a red line from
 * each shooter object toward its assigned player. Five seconds later, waitAndKill casts the same
 * rays again and kills any player standing on them. Each line is a new GameObject that
 * RemoveLasers destroys after 5.25 seconds, so the kill check happens while the line is still
 * visible. SetActive is the only switch. The timer starts at load time, so the first volley comes
 * on the first frame after activation.
 */
using UnityEngine;
using System.Collections;

public class Redneck : MonoBehaviour
{
public Material linerendererMaterial;
	public GameObject redneck1;
	public GameObject redneck2;
	private GameObject Laser1;
	private GameObject Laser2;
	private Hazard haz;
    private LineRenderer lineRenderer1;
	private LineRenderer lineRenderer2;
    private float timer;
    private bool active;
    public int lengthOfLineRenderer;
    /// <summary>
    /// Holds the ray shared by the aim and the kill check. As a struct it is copied into each
    /// waitAndKill call, so reusing the local for the second shooter leaves the first coroutine's
    /// ray unchanged.
    /// </summary>
    public struct Parameters
    {
        public Vector2 start;
        public Vector2 end;
        public Vector2 direction;
        public float distance;
    }

    public LayerMask raycastMask;
    public LayerMask playerMask;

// Use this for initialization
void Start () {
		// Looks up both shooters by name, replacing anything assigned in the Inspector.
		redneck1 = GameObject.Find("Redneck1");
		redneck2 = GameObject.Find("Redneck2");
        timer = Time.time;
        active = false;
		haz = GameObject.Find("Container").GetComponent<Hazard>();
    }
	
	// Update is called once per frame
	void Update () {
        if (active && timer <= Time.time)
        {
            // Reschedules before shooting. With 8 seconds between volleys and a 5.25-second line
            // lifetime, the lines of two volleys never coexist.
            timer = Time.time + 8;
            TakeAim();
        }
    }
    void TakeAim()
    {
        GameObject player1 = GameObject.Find("Player1");
        GameObject player2 = GameObject.Find("Player2");
        Vector2 player1Pos = player1.transform.position;
        Vector2 player2Pos = player2.transform.position;
        
        Parameters parameters = new Parameters();
        parameters.distance = 100;
       
		lineRenderer1 = new GameObject("Laser1").AddComponent<LineRenderer>();
		lineRenderer1.gameObject.layer = LayerMask.NameToLayer("Overlay");
		lineRenderer1.material = linerendererMaterial;
		lineRenderer1.transform.position = redneck1.transform.position;
		lineRenderer1.SetWidth(0.05f, 0.05f);
		lineRenderer1.SetColors(Color.red, Color.red);
		lineRenderer1.SetVertexCount(2);

		parameters.start = redneck1.transform.position;
		// The direction is not normalized, because the raycast and the fallback below use only its
		// direction.
		parameters.direction = player1Pos - parameters.start;
		
		RaycastHit2D hit1 = Physics2D.Raycast(parameters.start, parameters.direction, parameters.distance, raycastMask);
		if (hit1)
		{
			parameters.end = hit1.point;
		}
		else
		{
			Debug.Log("ray didnt hit");
			// With no hit, the line runs the full 100 units toward the player. For example, from
			// (0,0) toward a player at (3,4) it ends at (60,80).
			parameters.end = parameters.start + (parameters.direction.normalized * parameters.distance);
		}
		lineRenderer1.SetPosition(0, parameters.start);
		lineRenderer1.SetPosition(1, parameters.end);
		StartCoroutine(waitAndKill(parameters));

		lineRenderer2 = new GameObject("Laser2").AddComponent<LineRenderer>();
		lineRenderer2.gameObject.layer = LayerMask.NameToLayer("Overlay");
		lineRenderer2.material = linerendererMaterial;
		lineRenderer2.transform.position = redneck2.transform.position;
		lineRenderer2.SetWidth(0.05f, 0.05f);
		lineRenderer2.SetColors(Color.red, Color.red);
		lineRenderer2.SetVertexCount(2);

		parameters.start = redneck2.transform.position;
		parameters.direction = player2Pos - parameters.start;
		
		RaycastHit2D hit2 = Physics2D.Raycast(parameters.start, parameters.direction, parameters.distance, raycastMask);
		if (hit2)
		{
			parameters.end = hit2.point;
		}
		else
		{
			Debug.Log("ray didnt hit");
			parameters.end = parameters.start + (parameters.direction.normalized * parameters.distance);
		}
		lineRenderer2.SetPosition(0, parameters.start);
		lineRenderer2.SetPosition(1, parameters.end);
		StartCoroutine(waitAndKill(parameters));

		Laser1 = GameObject.Find("Laser1");
		Laser2 = GameObject.Find("Laser2");
		Invoke("RemoveLasers", 5.25f);

	}
	IEnumerator waitAndKill(Parameters parameters)
	{
		// The kill ray reuses the aim captured five seconds earlier, so a player escapes by
		// leaving that line. It tests playerMask instead of raycastMask and reaches 100 units, not
		// just the drawn end point.
		yield return new WaitForSeconds(5);
		if (active)
		{
			RaycastHit2D[] hits = Physics2D.RaycastAll(parameters.start, parameters.direction, parameters.distance, this.playerMask);
			Debug.Log(hits.Length);
			foreach (RaycastHit2D hit in hits)
			{
				if (hit.collider.tag == "Player")
				{
					PlayerMovement mov = hit.transform.GetComponent<PlayerMovement>();
					if (mov)
					{
						// Passes this object's name as the killer, then clears the traps through
						// the Hazard found at Start.
						mov.die(name);
						haz.destroyTraps();
					}
				}
				Debug.Log(hit.transform.name);
			}
		}
	}

	void RemoveLasers() { 
		Destroy(Laser1);
		Destroy(Laser2);
	}
	public void SetActive(bool value)
    {
        this.active = value;
    }
}
