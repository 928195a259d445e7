// The host's part in one round, as Unity plays it from the game's scene (no scene ships): builds what the
// scene holds, with blank sprites and clips, plays the hero's input and delivers the contacts that the
// physics would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Round {
	/// <summary>
	/// Reach is the x distance within which the hero picks a target; Stop is the x distance at
	/// which an enemy is sent the stop-object contact.
	/// </summary>
	const float Reach = 2.5f, Stop = 1f;
	public readonly GameMechanics mechanics;
	public readonly PlayerWor hero;
	public readonly SpriteRenderer background;
	public readonly SocialPlug social;
	/// <summary>
	/// These stay in the scene under these names as the other side of the collisions Contacts
	/// sends; the enemy tests find them by name.
	/// </summary>
	readonly GameObject stopObject = new GameObject("StopObject");
	readonly GameObject swordCollider = new GameObject("SwordCollider");
	readonly Collider2D enemySword;
	// Enemies in the order they came; the hero lets every third one through, so that the round ends.
	readonly List<Enemy> seen = new List<Enemy>();
	/// <summary>
	/// Frame sets this and Contacts reads it in the same step, so the sword lands only on the enemy
	/// the key was pressed toward.
	/// </summary>
	Enemy target;

	public Round() {
		new GameObject("MoveTowards");
		// The tag is what counts: the hero test shows an untagged collider costs no health while
		// this one does.
		GameObject sword = new GameObject("EnemySword") { tag = "EnemySword" };
		enemySword = sword.AddComponent<Collider2D>();

		GameObject player = new GameObject("Player");
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		hero = player.AddComponent<PlayerWor>();
		hero.life1 = new GameObject("Life1");
		hero.life2 = new GameObject("Life2");
		hero.life3 = new GameObject("Life3");
		hero.swordSound = new AudioClip { name = "Sword", length = 0.2f };
		hero.grunt = new AudioClip { name = "Grunt", length = 0.5f };
		// It is built out of the scene, so only its clones appear; the special move copies it at
		// spawnSpecial, here the hero's own position.
		hero.specialMudObject = new GameObject("SpecialMud", false).transform;
		hero.spawnSpecial = player.transform;

		GameObject manager = new GameObject("GameMechanics");
		manager.AddComponent<AudioSource>();
		mechanics = manager.AddComponent<GameMechanics>();
		mechanics.scoreDisp = Label("ScoreDisp");
		mechanics.scoreGUI = Label("Score");
		mechanics.bestScoreGUI = Label("BestScore");
		mechanics.bestScoreTitleGUI = Label("BestScoreTitle");
		mechanics.countGUI = Label("Count");
		mechanics.specialMoveButton = new GameObject("SpecialMoveButton");
		mechanics.noSpecialButton = new GameObject("NoSpecialButton");
		mechanics.mainGUI = new GameObject("MainGUI");
		mechanics.pauseGUI = new GameObject("PauseGUI");
		mechanics.pauseGUI.SetActive(false);
		mechanics.gameOverPanel = new GameObject("GameOverPanel");
		mechanics.gameOverPanel.SetActive(false);
		mechanics.spawnPointA = new GameObject("SpawnPointA").transform;
		// The hero stands at x 0, so enemies walk in 10 units from either side.
		mechanics.spawnPointA.position = new Vector3(-10, 0, 0);
		mechanics.spawnPointB = new GameObject("SpawnPointB").transform;
		mechanics.spawnPointB.position = new Vector3(10, 0, 0);
		mechanics.startSpawning = true;
		GameObject boom = new GameObject("Explosion", false);
		boom.AddComponent<Explosion>();
		// One explosion, head and axe prefab serve all four enemy kinds; the Head tag sends that
		// piece the other way from the axe.
		GameObject head = Debris("Head"), axe = Debris("Axe");
		head.tag = "Head";
		// Speeds are in units a second: the enemy test shows enemy1 covering 1 unit in 0.5 s at
		// speed 2.
		mechanics.enemy1 = EnemyPrefab("Enemy1", 2, boom, head, axe);
		mechanics.enemy2 = EnemyPrefab("Enemy2", 2.5f, boom, head, axe);
		mechanics.enemy3 = EnemyPrefab("Enemy3", 3, boom, head, axe);
		mechanics.enemy4 = EnemyPrefab("Enemy4", 1.5f, boom, head, axe);
		mechanics.Char = player;
		mechanics.DeathChar = new GameObject("DeathChar", false);

		GameObject backdrop = new GameObject("Background");
		background = backdrop.AddComponent<SpriteRenderer>();
		BackgroundSelect select = backdrop.AddComponent<BackgroundSelect>();
		select.bg1 = new Sprite { name = "bg1" };
		select.bg2 = new Sprite { name = "bg2" };
		select.bg3 = new Sprite { name = "bg3" };
		select.bg4 = new Sprite { name = "bg4" };
		social = new GameObject("SocialPlug").AddComponent<SocialPlug>();
	}

	static Text Label(string name) => new GameObject(name).AddComponent<Text>();

	static GameObject Debris(string name) {
		GameObject prefab = new GameObject(name, false);
		prefab.AddComponent<Rigidbody2D>();
		DeadObject piece = prefab.AddComponent<DeadObject>();
		piece.upSpeed = 4;
		piece.sideSpeed = 2;
		piece.rotateSpeed = 360;
		return prefab;
	}

	static Transform EnemyPrefab(string name, float speed, GameObject boom, GameObject head, GameObject axe) {
		GameObject prefab = new GameObject(name, false);
		prefab.AddComponent<Animator>();
		Enemy enemy = prefab.AddComponent<Enemy>();
		enemy.speed = speed;
		enemy.boomObject = boom;
		enemy.headObject = head;
		enemy.axeObject = axe;
		return prefab.transform;
	}

	// One frame: the hero holds the key toward the nearest enemy in reach that it does not let through,
	// and the special move is pressed once its button shows.
	public void Frame(float seconds) {
		Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
		// New enemies go to the end of seen, so their index fixes their turn: indices 2, 5, 8 (the
		// 3rd, 6th and 9th enemy) are never targeted and reach the hero; of the rest, the nearest
		// within Reach is taken, or none.
		seen.AddRange(enemies.Except(seen));
		target = enemies.Where(e => seen.IndexOf(e) % 3 != 2 && Distance(e) <= Reach).OrderBy(Distance).FirstOrDefault();
		// Keys stay in Input between steps, so they are cleared first; with no target, no key is
		// held.
		Input.keys.Clear();
		if (target != null)
			Input.keys.Add(target.transform.position.x < hero.transform.position.x ? "left" : "right");
		// The button is pressed again on each frame that it shows, as long as health is above
		// zero.
		if (mechanics.specialMoveButton.activeSelf && PlayerWor.health > 0)
			hero.SpecialMud();
		Engine.contacts = Contacts;
		Engine.Step(seconds);
	}

	float Distance(Enemy enemy) => System.Math.Abs(enemy.transform.position.x - hero.transform.position.x);

	void Contacts() {
		// Once the hero's object is gone or inactive, no contact is delivered.
		if (GameObject.Find("Player") == null)
			return;
		foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) {
			// closeEnough guards the stop contact, so each enemy is stopped only once, at 1 unit
			// or nearer.
			if (!enemy.closeEnough && Distance(enemy) <= Stop)
				enemy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(stopObject));
			// The attack clip strikes the hero once, then marks the first strike.
			if (enemy.GetComponent<Animator>().GetBool("attack") && !enemy.firstStrike) {
				// The contact comes from the EnemySword object, whose tag makes the hit count.
				hero.gameObject.SendMessage("OnTriggerEnter2D", enemySword);
				enemy.firstStrike = true;
			}
		}
		// A turned hero stores 180 in rotation.y, as the hero tests show after a left strike.
		bool facesLeft = hero.transform.rotation.y == 180;
		// The sword lands only while the attack flag is up and the hero faces the target's side;
		// facing away, the swing misses.
		if (target != null && hero.GetComponent<Animator>().GetBool("WorAttack")
			&& facesLeft == (target.transform.position.x < hero.transform.position.x))
			target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(swordCollider));
	}
}
