/*
 * Runs one round of play: each frame it refreshes the score and best-score text, counts down the
 * special-move cooldown and swaps its two buttons, and, while startSpawning is set, spawns enemies
 * at one of two points. The static score sets both the pace and the kind of enemy. Player scripts
 * raise the static gameOver flag through SetGameOver, and the next Update runs GameOver once.
 * GameOver saves a new best score to PlayerPrefs and starts a coroutine that swaps the character,
 * waits, shows the ad and game-over panel, and freezes time. Start freezes time as well, so
 * nothing time-based advances until StartGame or UnPause sets the scale back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameMechanics : MonoBehaviour {

	public Transform spawnPointA;
	public Transform spawnPointB;
	public Transform enemy;
	public Transform enemy1;
	public Transform enemy2;
	public Transform enemy3;
	public Transform enemy4;
	public Transform enemy1b;
	public Transform enemy2b;
	public Transform enemy3b;
	public Transform enemy4b;

	public Transform spawnAt;
	public Transform spawnAtBig;
	public float timerA;
	public float timerB;
	public float spawnTimer;
	public float spawnSpeed;	//bigger # = slower spawnrate
	/// <summary>
	/// Static, so other scripts can read and change it without a reference to this component; Start
	/// zeroes it each time the scene loads.
	/// </summary>
	public static int score;
	public int randomPoint;
	public int spawnCount;

	public Text scoreDisp;
	public bool startSpawning;
	public static bool gameOver;
	public bool doubleSpawn;

	public GameObject gameOverPanel;
	public GameObject mainGUI;
	public GameObject pauseGUI;
	public Text scoreGUI;
	public Text bestScoreGUI;
	public Text bestScoreTitleGUI;

	/// <summary>
	/// Special-move cooldown in seconds; PlayerWor.SpecialMud puts it back to 10.
	/// </summary>
	public static float count;
	public Text countGUI;
	public GameObject specialMoveButton;
	public GameObject noSpecialButton;
	public GameObject DeathChar;
	public GameObject Char;

	void Start(){
		score = 0;
		timerA = 0;
		timerB = 1;
		// A time scale of 0 makes Time.deltaTime zero, so the cooldown and spawn timer stay put
		// until the round is started.
		Time.timeScale = 0;

		count = 10;
	}

	void Update(){
		//score
		scoreDisp.text = ""+score;
		scoreGUI.text = ""+score;
		bestScoreGUI.text = ""+ PlayerPrefs.GetInt ("BestScore");
		bestScoreTitleGUI.text = "Best: "+PlayerPrefs.GetInt ("BestScore");

		//special attack cooldown
		countGUI.text = ""+ count.ToString("0");
		// The count keeps falling below zero, and only its sign matters for the buttons; the "0"
		// format rounds, so 9.6 shows as 10.
		count -= (1f * Time.deltaTime);	//code ends at 0
		if (count <= 0f) {
			specialMoveButton.SetActive (true);
			noSpecialButton.SetActive (false);
		} else {
			specialMoveButton.SetActive (false);
			noSpecialButton.SetActive (true);
		}

		//spawn mechanics
		if (startSpawning) {
			spawnTimer += Time.deltaTime;
			//set spawnSpeed based on score
			if (score < 11) {
				spawnSpeed = 3f;
			} else if (score > 10 && score < 21) {
				spawnSpeed = 2f;
			} else if (score > 20 && score < 31) {
				spawnSpeed = 1f;
			} else if (score > 30 && score < 41) {
				spawnSpeed = 0.6f;
			} else if (score > 40) {
				spawnSpeed = 0.4f;
			}
			//set enemy based on score
			if (score < 10) {
				enemy = enemy1;
			} else if (score > 9 && score < 20) {
				enemy = enemy2;
			} else if (score > 19 && score < 40) {
				enemy = enemy3;
			} else if (score > 39) {
				enemy = enemy4;
			}
			//if spawn timer reaches limit, spawn
			if (spawnTimer > spawnSpeed) {
				//1,2 = side A; 3,4,5 = side B
				randomPoint = Random.Range (1, 6);
				if (randomPoint < 3) {
					spawnAt = spawnPointA;
				} else {
					spawnAt = spawnPointB;
				}
				//instatiate enemy @ + transform.rotation
				spawnCount++; //count # of enemies spawned
				Instantiate (enemy, spawnAt.position, transform.rotation); //spawn little enemy
				// Every fourth spawn also drops enemy4 two units below the same point. Setting the
				// timer to spawnSpeed - 0.5 means the next spawn comes after just over 0.5 s at
				// any pace; for example, at 2 s the timer restarts at 1.5.
				if (spawnCount == 4) {
					spawnTimer = spawnSpeed - 0.5f;
					spawnCount = 0;	//reset count
					Instantiate (enemy4, new Vector3 (spawnAt.position.x, spawnAt.position.y - 2, spawnAt.position.z), transform.rotation); //spawn big enemy
				} else {
					spawnTimer = 0f;
				}
			}
		}
		//game over
		if (gameOver) {
			GameOver ();
			// Clearing the flag makes GameOver run once; otherwise a new coroutine would start
			// every frame.
			gameOver = false;
		}
	}

	public void Restart(){
		Application.LoadLevel (Application.loadedLevel);
	}
	public void TitleScreen(){
		Application.LoadLevel ("Title");
	}
	public void StartGame(){
		Time.timeScale = 1f;	//make it begin after
	}
	public void Pause(){
		Time.timeScale = 0f;
		pauseGUI.SetActive (true);
	}
	public void UnPause(){
		Time.timeScale = 1f;
	}

	public static void SetGameOver (){
		gameOver = true;
	}
	public void GameOver(){
		// Only a strictly higher score is saved and turned yellow, so a tie leaves the stored best
		// unchanged.
		if (score > PlayerPrefs.GetInt ("BestScore")) {
			PlayerPrefs.SetInt ("BestScore", score); 	
			bestScoreGUI.text = ""+ score;
			bestScoreGUI.color = Color.yellow;
		}
		StartCoroutine (GameOverIE ());
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so this coroutine stalls if time is paused during the
	/// wait.
	/// </summary>
	IEnumerator GameOverIE(){
		//swap chars
		Instantiate(DeathChar);
		Destroy (Char);
		yield return new WaitForSeconds(1.2f);
		//display ad
		AdDisplay();
		
		gameOverPanel.SetActive (true);
		mainGUI.SetActive (false);
		// Time is frozen only after the wait, because freezing it earlier would stop the wait from
		// ever ending.
		Time.timeScale = 0f;
	}
	public void Quit(){
		Application.Quit ();
	}
	public void SoundOff(){
		GetComponent<AudioSource> ().volume = 0f;
	}
	public void SoundOn(){
		GetComponent<AudioSource> ().volume = 1f;
	}
	public void Rate(){
		Application.OpenURL("market://details?id=com.jalletix.weakerwarriors");
	}

	public void AdDisplay(){
		
		AdmobAd.Instance ().LoadInterstitialAd();
		
	}
}
