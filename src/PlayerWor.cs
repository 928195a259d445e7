/*
 * Turns arrow keys or UI flags into Animator states, like Player, but allows one strike per key
 * press and takes damage itself. Damage comes from a trigger tagged "EnemySword" that lands while
 * not attacking. imHit is per instance here, and the hit timer runs only while not attacking.
 * SpecialMud also restarts the cooldown that GameMechanics counts down. Health reaching 0 raises
 * the game-over flag once and hides the life icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWor : MonoBehaviour {
	
	private Animator anim;
	
	public bool leftStrike;
	public bool rightStrike;
	public bool imHit;
	public bool idle;
	public bool attacking;
	public static bool specialMove;
	public bool playSwordSound;
	public static bool gruntSound;

	private float hitTimer;
	private float specialTimer;
	
	public Transform specialMudObject;
	public Transform spawnSpecial;
	
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	public static float health;
	private static Slider healthBar;
	public AudioClip swordSound;
	public AudioClip grunt;
	//special attack
	public int oneTime;
	/// <summary>
	/// A latch set to 1 by a strike; only the idle branch, reached when neither arrow key is held,
	/// resets it to 0, so a held key gives one attack.
	/// </summary>
	public int oneD;
	
	void Start () {
		anim = GetComponent <Animator> ();
		health = 3;
		hitTimer = 0f;
		specialTimer = 0f;
	}

	// Update is called once per frame
	void Update () {
		// A button flag raised while the latch is 1 stays set, so it fires on the first frame
		// after the next idle reset.
		if ((Input.GetKey ("left") && oneD == 0) || (leftStrike && oneD == 0)) {
			oneD = 1;
			playSwordSound = true;
			attacking = true;
			Quaternion temp = transform.rotation;
			temp.y = 180f;
			transform.rotation = temp;
			anim.SetBool ("WorHit", false);
			anim.SetBool ("WorIdle", false);
			anim.SetBool ("WorAttack", true);
			leftStrike = false;
		} else if ((Input.GetKey ("right") && oneD == 0) || (rightStrike && oneD == 0)) {
			oneD = 1;
			playSwordSound = true;
			attacking = true;
			Quaternion temp2 = transform.rotation;
			temp2.y = 0f;
			transform.rotation = temp2;
			anim.SetBool ("WorHit", false);
			anim.SetBool ("WorIdle", false);
			anim.SetBool ("WorAttack", true);
			rightStrike = false;
		} else if (!(Input.GetKey ("right") || Input.GetKey ("left"))) {			//idle
			attacking = false;
			playSwordSound = false;
			oneD = 0;
			anim.SetBool ("WorIdle", true);
			anim.SetBool ("WorAttack", false);
			anim.SetBool ("WorHit", false);
		}
		if (imHit) {
			anim.SetBool ("WorIdle", false);
			anim.SetBool ("WorAttack", false);
			anim.SetBool ("WorHit", true);
		}
		//--Get hit Control Logic
		if ( imHit && !attacking) {		//if got hit & not attacking
			hitTimer += (1f * Time.deltaTime); //wait 1 secs like: 1f * Time.deltaTime;
		} 
		if(hitTimer > .4) {
			imHit = false;
			hitTimer = 0f;
		}
		//--special Move Control Logic
		if (specialMove) {
			specialTimer += (1f * Time.deltaTime); //wait 1 secs like: 1f * Time.deltaTime;
		} 
		if(specialTimer > 2.8) {
			specialMove = false;
			specialTimer = 0f;
		}
		if (health == 0) {
			GameMechanics.SetGameOver ();
			health = -1;
		}
		//alt life bar
		if (health == 2) {
			life3.SetActive (false);
		}
		if (health == 1) {
			life2.SetActive (false);
		}
		if (health <= 0) {
			life1.SetActive (false);
		}
		// The sound plays at once with no isPlaying check, since the flag is set only on the frame
		// a strike starts.
		if(playSwordSound) {
			playSwordSound = false;
			GetComponent<AudioSource>().PlayOneShot(swordSound, 0.4f);

		} 
		if (gruntSound) {
			GetComponent<AudioSource>().PlayOneShot(grunt, 1f);	//no need to prevent play while playing b/c only for non-attacks
			gruntSound = false;
		}
	}
		
	//setter methods
	public void LeftStrike(){
		leftStrike = true;
	}
	public void RightStrike(){
		rightStrike = true;
	}
	public void SpecialMud(){
		specialMove = true;
		Instantiate (specialMudObject, spawnSpecial.position, spawnSpecial.rotation);	//rotation strait
		// Resetting the cooldown makes GameMechanics swap back to the disabled button on its next
		// Update.
		GameMechanics.count = 10;
	}
	public static void Grunt(){
		gruntSound = true;
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "EnemySword" && attacking == false){
			imHit = true;
			// Health stops at 0, and Update then moves it to -1, so further hits still show the
			// hit state but take no health.
			if (health > 0) {
				health--;
				gruntSound = true;
			}
		}
	}
}
