using UnityEngine;

public class Explosion : MonoBehaviour {
	public float timer;
	
	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=1.0f*Time.deltaTime;
		
		// Removes itself about 2 seconds after spawning.
		if(timer>2.0f)
		{
			Destroy(this.gameObject);
		}
			
	}

}
