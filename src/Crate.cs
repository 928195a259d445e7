/*
 * Drives a thrown crate. It is pushed up and sideways once at start, slides toward the object
 * named MoveTowards each frame, and spins on every physics step. A sword hit scores a point and
 * replaces the crate with two halfCrate pieces. Hitting the Player costs one health and lets the
 * crate fall away.
 */
using UnityEngine;

public class Crate : MonoBehaviour {
	public float speed;
	public GameObject target;
	public float throwSpeed;
	public GameObject halfCrate;
	public int upSpeed;
	public int sideSpeed;
	public int rotateSpeed;
	public bool hitTowards;
	
	// Use this for initialization
	void Start () {
		hitTowards = false;
		target = GameObject.Find("MoveTowards");
		GetComponent<Rigidbody2D>().AddForce(Vector3.up * throwSpeed);
		// These forces are scaled by the first frame's deltaTime, so how hard the crate is thrown
		// depends on the frame rate when it spawns.
		GetComponent<Rigidbody2D>().AddForce(Vector3.up * upSpeed * 2000 * Time.deltaTime);
		GetComponent<Rigidbody2D>().AddForce(Vector3.right * sideSpeed * 1000 * Time.deltaTime);
	}
	
	// Update is called once per frame
	void Update () {
		
		float step = speed * Time.deltaTime;
		// Once the crate has hit the player, it stops homing, and gravity alone carries it.
		if(!hitTowards)
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
	}
	
	void FixedUpdate()
	{
		// Rotate Object
		GetComponent<Rigidbody2D>().MoveRotation(GetComponent<Rigidbody2D>().rotation + rotateSpeed * Time.deltaTime);
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		// ------- Sword Collision -------
		if (coll.transform.name == "SwordCollider") {
			// Increase Score
			GameMechanics.score++;
			
			// Create Object from Script
			Instantiate(halfCrate, transform.position, transform.rotation);
			
			// Create Object Mirror top Down
			Quaternion topDown = transform.rotation;
			topDown.z = 180;
			Instantiate(halfCrate, transform.position, topDown);
			
			Destroy(this.gameObject);
		}
		
		if (coll.transform.name == "Player") {
			Player.Grunt();
			hitTowards = true;
			Player.health=(Player.health-1);
			Player.imHit = true;
			// Let the crate drop away
			GetComponent<Rigidbody2D>().gravityScale = 5;
			// With its collider off, this crate cannot collide again, so it hurts the player only
			// once.
			GetComponent<Collider2D>().enabled = false;
		}
	}
}
