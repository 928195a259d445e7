/*
 * Launches the crate upward and sideways toward the side the "Player" object faces, turns it a
 * little each physics step, and destroys it once it falls below y = -10.
 */
using UnityEngine;

public class HalfCrate : MonoBehaviour {

	public int upSpeed;
	public int sideSpeed;
	public int rotateSpeed;

	public GameObject target;
	
	void Start () {
		target = GameObject.Find("Player");
		// This reads the raw quaternion component, which Player sets to 0 when striking right and
		// to 180 when striking left, so any nonzero value sends the crate left.
		if (target.transform.rotation.y == 0) {
			GetComponent<Rigidbody2D> ().AddForce (Vector3.up * (upSpeed * 2000) * Time.deltaTime);
			GetComponent<Rigidbody2D> ().AddForce (Vector3.right * (sideSpeed * 1000) * Time.deltaTime);
		} else {
			GetComponent<Rigidbody2D> ().AddForce (Vector3.up * (upSpeed * 2000) * Time.deltaTime);
			GetComponent<Rigidbody2D> ().AddForce (Vector3.left * (sideSpeed * 1000) * Time.deltaTime);
		}
	}
	
	void Update () {
		if (transform.position.y < -10) { 	//destroy if out of screen
			Destroy (gameObject);
		}
	}
	void FixedUpdate () {
		GetComponent<Rigidbody2D>().MoveRotation (GetComponent<Rigidbody2D> ().rotation + rotateSpeed * Time.deltaTime);
	}
}
