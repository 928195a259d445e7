using UnityEngine;

/// <summary>
/// Holds no behaviour; every method body is empty.
/// </summary>
public class Sword : MonoBehaviour {

	public Sword(){
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter2D(Collision2D coll){
	}
}
