/*
 * A turret trap that spawns effect copies on both sides every 0.2 seconds and, after timer*2
 * seconds, fires along its right axis every timer seconds while ammo lasts. Once empty, it waits
 * stoptime, refills to 10 and resets its angle to 210 degrees.
 */
using UnityEngine;

public class scrTrap5 : MonoBehaviour {


	public float rotatespeed;
	public float timer;
	public float stoptime;
	
	public Rigidbody2D bulletPrefab;
	public float bulletSpeed;
	public float ammo;
	
	public GameObject efekti;
	// Use this for initialization
	void Start () {
		Invoke("CreateEffect", 0.2f);
		Invoke("ShootBullet",timer*2);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,-120));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ShootBullet()
	{
		if(ammo>0)
		{
		Rigidbody2D bullet = Instantiate(bulletPrefab, 
			new Vector3(transform.position.x,transform.position.y,
			transform.position.z), 
		gameObject.transform.rotation) as Rigidbody2D;
		
		bullet.GetComponent<Rigidbody2D>().velocity = transform.right * bulletSpeed;
		
		
		// The turn per shot uses Time.deltaTime of the frame the Invoke runs in, not timer; at 60
		// fps and rotatespeed 120, that is about 2 degrees.
		transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(0,0,rotatespeed*Time.deltaTime));



        ammo--;
		Invoke("ShootBullet", timer);
		}else{
		Invoke("Getmoreammo", stoptime);
		}
	}
	
	void Getmoreammo(){
		ammo = 10;
		Invoke("ShootBullet", timer);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,210));
	}
	void CreateEffect()
	{
		Instantiate(efekti, new Vector3(transform.position.x-0.7f,transform.position.y,transform.position.z), transform.localRotation);
		Instantiate(efekti, new Vector3(transform.position.x+0.7f,transform.position.y,transform.position.z), transform.localRotation);
		Invoke("CreateEffect", 0.2f);
	}
}
