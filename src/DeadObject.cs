/*
 * Flings a spawned body part when it starts. Objects tagged Head go right and others go left, and
 * the upward push is doubled while Player.specialMove is set. The part spins on every physics
 * step, is held at z of -4, and removes itself once it falls below y of -40.
 */
using UnityEngine;

public class DeadObject : MonoBehaviour {
	public int upSpeed;
	public int sideSpeed;
	public int rotateSpeed;
	
	// Use this for initialization
	void Start () {
		// specialMove is read only here at spawn, so changing it later does not affect pieces
		// already launched.
		if(Player.specialMove)
		{
			if(transform.tag == "Head")
			{
				GetComponent<Rigidbody2D>().AddForce(Vector3.up * upSpeed * 2000 * Time.deltaTime);
				GetComponent<Rigidbody2D>().AddForce(Vector3.right * sideSpeed * 1000 * Time.deltaTime);
			}
			else
			{
				GetComponent<Rigidbody2D>().AddForce(Vector3.up * upSpeed * 2000 * Time.deltaTime);
				GetComponent<Rigidbody2D>().AddForce(Vector3.left * sideSpeed * 1000 * Time.deltaTime);
			}
		}
		else if(transform.tag == "Head")
		{
			GetComponent<Rigidbody2D>().AddForce(Vector3.up * upSpeed * 1000 * Time.deltaTime);
			GetComponent<Rigidbody2D>().AddForce(Vector3.right * sideSpeed * 1000 * Time.deltaTime);
		}
		else
		{
			GetComponent<Rigidbody2D>().AddForce(Vector3.up * upSpeed * 1000 * Time.deltaTime);
			GetComponent<Rigidbody2D>().AddForce(Vector3.left * sideSpeed * 1000 * Time.deltaTime);
		}
	}
	
	void FixedUpdate()
	{
		// Rotate Object
		GetComponent<Rigidbody2D>().MoveRotation(GetComponent<Rigidbody2D>().rotation + rotateSpeed * Time.deltaTime);
	}
	
	// Update is called once per frame
	void Update () {
		// Get Object Transform
		Vector3 posFix = transform.position;

		// Def Z axis
		posFix.z = -4f;

		// Refix Object Transform
		transform.position = posFix;
		
		// Object Falls
		if(transform.position.y < -40)
		{
			// Without this removal, fallen pieces would stay in the scene.
			Destroy(this.gameObject);
		}
	}
}
