using UnityEngine;

public class Enemy : MonoBehaviour {
	Animator anim;
	public float speed;
	public float enemyHeight;
	public float firstStrikeTimer;
	public GameObject boomObject;
	public GameObject headObject;
	public GameObject axeObject;
	public GameObject target;
	public bool closeEnough;
	public bool firstStrike;
	public bool deathStrike;
	public bool walking;
	public int upSpeed;
	public int sideSpeed;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		// Needs a scene object named MoveTowards to walk toward.
		target = GameObject.Find("MoveTowards");

		anim.SetBool("walk",true);

		closeEnough = false;
		enemyHeight = transform.position.y;

		deathStrike = false;
		firstStrike = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Get Enemy Height
		Vector3 fixPos = transform.position;
		// y is reset to the spawn height each frame, so any vertical drift from MoveTowards lasts
		// one frame at most.
		fixPos.y = enemyHeight;
		
		transform.position = fixPos;
		// Enemy walks
		if(!closeEnough)
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		
		// Flip Enemy
		if(transform.position.x < 0)
		{
			Quaternion flipQuad = transform.rotation;
			
			// Flip X axis
			flipQuad.y = 180;
			
			transform.rotation = flipQuad;
		}
		
		// Check if Enemies can't attack
		if(PlayerWor.specialMove)
		{
			// Every enemy still alive while the special move is active dies on its next frame.
			KillEnemy();
		}
		
		// Stop walking & Animate Enemy
		if(closeEnough)
		{
			// Order matters. A firstStrike state overrides the closeEnough animation, and walking
			// overrides both.
			walking = false;
			anim.SetBool("walk",false);
			anim.SetBool("attack",true);
		}
		
		// Stop all Animations
		if(firstStrike)
		{
			anim.SetBool("walk",false);
			anim.SetBool("attack",false);
		}
		
		
		if(walking)
		{
			anim.SetBool("walk",true);
			anim.SetBool("attack",false);
		}
				
		// Timer for first strike
		if(firstStrike)
		{
			firstStrikeTimer += 1.0f * Time.deltaTime;
			
			// After more than 2 seconds of firstStrike, the enemy walks again with deathStrike
			// set.
			if(firstStrikeTimer > 2.0f)
			{
				// Move Towards
				closeEnough = false;
				firstStrike = false;
				deathStrike = true;
				walking = true;
			}
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D coll) {		
		if (coll.transform.name == "SwordCollider") {
			KillEnemy();
		}
		
		if (coll.transform.name == "StopObject") {
			// Only the first-strike timer clears closeEnough again.
			if(!closeEnough)
				closeEnough = true;
		}
	}
	
	/// <summary>
	/// Score and debris come first. Destroy only takes effect at frame end.
	/// </summary>
	void KillEnemy()
	{
		// Increase Score
		GameMechanics.score++;
		
		// Create 'Explosion' object (Instantiate)
		Instantiate(boomObject, transform.position, transform.rotation);
		
		// Create Head
		Instantiate(headObject, transform.position, transform.rotation);
		
		// Create Axe
		Instantiate(axeObject, transform.position, transform.rotation);
		
		// Object Destroy
		Destroy(this.gameObject);
	}
}
