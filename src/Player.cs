/*
 * Turns arrow keys or UI button flags into Animator states. The static imHit and specialMove flags
 * override attacks, and each clears itself after a fixed time. Health is static, so other code can
 * lower it; reaching 0 raises the game-over flag in GameMechanics and hides the life icons from
 * the third down. Sword and grunt sounds are played from flags, so a press or a static Grunt call
 * only requests them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	private Animator anim;
	
	/// <summary>
	/// Set by the LeftStrike and RightStrike buttons and cleared in the same Update that acts on
	/// them, so each press is one strike.
	/// </summary>
	public bool leftStrike;
	public bool rightStrike;
	public static bool imHit;
	public bool idle;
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

	void Start () {
		anim = GetComponent <Animator> ();
		health = 3;
		hitTimer = 0f;
		specialTimer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (!imHit && !specialMove) {
			anim.SetBool ("Hit", false);
			if (Input.GetKey ("left") || leftStrike) {
				playSwordSound = true;
				Quaternion temp = transform.rotation;
				// The quaternion is edited component by component; HalfCrate treats y = 0 as
				// facing right and any other value as facing left.
				temp.y = 180f;
				transform.rotation = temp;
				anim.SetBool ("Idle", false);
				anim.SetBool ("Attack", true);
				anim.SetBool("Special", false);
				
				leftStrike = false;
			} else if (Input.GetKey ("right") || rightStrike) {
				playSwordSound = true;
				Quaternion temp2 = transform.rotation;
				temp2.y = 0f;
				transform.rotation = temp2;
				anim.SetBool ("Idle", false);
				anim.SetBool ("Attack", true);
				anim.SetBool("Special", false);
				rightStrike = false;
			} else {	//idle
				anim.SetBool ("Idle", true);
				anim.SetBool ("Attack", false);
				anim.SetBool("Special", false);
			}
		} else if(!imHit && specialMove) {
			anim.SetBool("Idle", false);
			anim.SetBool ("Attack", false);
			anim.SetBool ("Hit", false);
			anim.SetBool("Special", true);
		} else {
			anim.SetBool ("Special", false);
			anim.SetBool ("Idle", false);
			anim.SetBool ("Attack", false);
			anim.SetBool ("Hit", true);
		}
		//--Get hit Control Logic
		if (imHit) {
			hitTimer += (1f * Time.deltaTime); //wait 1 secs like: 1f * Time.deltaTime;
		} 
		// Once imHit has lasted more than 0.4 s of scaled time, the hit state clears and input is
		// read again.
		if (hitTimer > .4) {
			imHit = false;
			hitTimer = 0f;
		}
		//--special Move Control Logic
		if (specialMove) {
			specialTimer += (1f * Time.deltaTime); //wait 1 secs like: 1f * Time.deltaTime;
		} 
		// The special move locks out attacks for 2.8 s of scaled time.
		if (specialTimer > 2.8) {
			specialMove = false;
			specialTimer = 0f;
		}
		if (health == 0) {
			GameMechanics.SetGameOver ();
			// Setting health to -1 stops the == 0 check from signalling game over on every later
			// frame, while <= 0 still hides life1.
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
		if(playSwordSound) {
			// While the source is playing, playSwordSound stays set, so a strike during playback
			// plays its sound once the current clip ends.
			if(GetComponent<AudioSource>().isPlaying){
			} else {
				playSwordSound = false;
				GetComponent<AudioSource>().PlayOneShot(swordSound, 0.4f);
			}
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
		// There is no cooldown check here; only GameMechanics hiding the button stops early use.
		specialMove = true;
		Instantiate (specialMudObject, spawnSpecial.position, spawnSpecial.rotation);	//rotation strait
	}
	public static void Grunt(){
		gruntSound = true;
	}
}
