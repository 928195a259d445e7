using UnityEngine;

/// <summary>
/// Carries no behaviour; both Unity callbacks are left empty.
/// </summary>
public class Background : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
