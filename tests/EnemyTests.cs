/*
 * Checks the enemy, crate, half-crate, debris and explosion scripts by building their objects,
 * running Engine.Step frames and sending collisions by hand through SendMessage. Each test reads
 * positions, velocities, animator bools, the static score and flags, and which copies are left in
 * the scene. Removals show only after a step, since Destroy acts at the end of the frame.
 */
using UnityEngine;
using Xunit;

// Enemy, Crate, HalfCrate, DeadObject and Explosion.
public class EnemyTests : SceneTest {
	/// <summary>
	/// Instantiate of a Transform returns the copy's Transform, whose object is put in the scene,
	/// active, at x.
	/// </summary>
	static Enemy Spawn(Round round, float x) =>
		((Transform)Object.Instantiate(round.mechanics.enemy1, new Vector3(x, 0, 0), default)).GetComponent<Enemy>();

	/// <summary>
	/// A bare scene object gets a body for the script to push; its Start runs in the next step.
	/// </summary>
	static T Thrown<T>(string tag = "Untagged") where T : Component {
		GameObject piece = new GameObject(typeof(T).Name) { tag = tag };
		piece.AddComponent<Rigidbody2D>();
		return piece.AddComponent<T>();
	}

	[Fact]
	public void Enemy_walks_in_stops_at_the_stop_object_and_walks_again_two_seconds_after_its_first_strike() {
		Round round = Begin();
		round.mechanics.startSpawning = false;
		Enemy enemy = Spawn(round, -6);
		Animator anim = enemy.GetComponent<Animator>();
		Engine.Step(0.5f);
		// At speed 2 for 0.5 s, the enemy goes from -6 to -5.
		Assert.Equal(-5, enemy.transform.position.x, 3);
		Assert.Equal(180, enemy.transform.rotation.y);
		Assert.True(anim.GetBool("walk"));
		enemy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("StopObject")));
		Engine.Step(0.5f);
		Assert.Equal(-5, enemy.transform.position.x, 3);
		Assert.True(anim.GetBool("attack"));
		Assert.False(anim.GetBool("walk"));
		// This is set by hand, as Round.Contacts does after the attack clip strikes.
		enemy.firstStrike = true;
		Engine.Step(1.9f);
		Assert.False(anim.GetBool("attack"));
		// At 1.9 s after firstStrike the wait is not over; 0.2 s more passes the 2 s mark.
		Assert.False(enemy.deathStrike);
		Engine.Step(0.2f);
		Assert.True(enemy.deathStrike);
		Engine.Step(0.5f);
		// Walking again at speed 2, 0.5 s more moves it from -5 to -4.
		Assert.Equal(-4, enemy.transform.position.x, 3);
		Assert.True(anim.GetBool("walk"));
	}

	[Fact]
	public void Enemy_dies_to_the_sword_or_the_special_move_leaving_its_debris() {
		Round round = Begin();
		round.mechanics.startSpawning = false;
		Enemy struck = Spawn(round, -6);
		Spawn(round, 6);
		Engine.Step(0.1f);
		// SendMessage calls the script at once, so the score rises before any step.
		struck.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("SwordCollider")));
		Assert.Equal(1, GameMechanics.score);
		Engine.Step(0.1f);
		// The struck enemy leaves at the end of this step, leaving one explosion, head and axe
		// clone; the enemy at +6 remains for the special move.
		Assert.Single(Object.FindObjectsOfType<Enemy>());
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Count("Explosion(Clone)"), Count("Head(Clone)"), Count("Axe(Clone)") });
		PlayerWor.specialMove = true;
		Engine.Step(0.1f);
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
		Assert.Equal(2, GameMechanics.score);
	}

	[Fact]
	public void Crate_is_thrown_homes_in_and_spins_until_it_hits_the_player_and_splits_to_the_sword() {
		new GameObject("MoveTowards").transform.position = new Vector3(0, 10, 0);
		GameObject player = new GameObject("Player");
		Crate crate = Thrown<Crate>();
		Collider2D collider = crate.gameObject.AddComponent<Collider2D>();
		crate.upSpeed = crate.sideSpeed = 1;
		crate.speed = 1;
		crate.rotateSpeed = 90;
		crate.halfCrate = new GameObject("HalfCrate", false);
		crate.halfCrate.AddComponent<Rigidbody2D>();
		crate.halfCrate.AddComponent<HalfCrate>();
		Rigidbody2D body = crate.GetComponent<Rigidbody2D>();
		Engine.Step(0.1f);
		// Start's forces are scaled by the frame's seconds: 2000 up and 1000 sideways per unit, less gravity.
		Assert.Equal(10, body.velocity.x, 3);
		Assert.Equal(20 - 0.981, body.velocity.y, 3);
		Assert.Equal(9, body.rotation, 3);
		// With no velocity and no gravity, only the homing moves the crate: speed 1 for 0.1 s
		// brings it 0.1 closer.
		body.velocity = default;
		body.gravityScale = 0;
		float before = (GameObject.Find("MoveTowards").transform.position - crate.transform.position).magnitude;
		Engine.Step(0.1f);
		Assert.Equal(before - 0.1, (GameObject.Find("MoveTowards").transform.position - crate.transform.position).magnitude, 3);
		Player.health = 3;
		crate.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		Assert.Equal(2, Player.health);
		Assert.True(Player.imHit && Player.gruntSound);
		// On hitting the player, the crate takes a health point, falls at five times gravity,
		// turns its collider off and no longer homes, so x holds.
		Assert.Equal(5, body.gravityScale);
		Assert.False(collider.enabled);
		float x = crate.transform.position.x;
		Engine.Step(0.1f);
		Assert.Equal(x, crate.transform.position.x);
		GameMechanics.score = 0;
		crate.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("SwordCollider")));
		Assert.Equal(1, GameMechanics.score);
		// The sword splits it, for one point, into two halves turned 0 and 180 about z.
		Assert.Equal(new float[] { 0, 180 }, System.Array.ConvertAll(Object.FindObjectsOfType<HalfCrate>(), h => h.transform.rotation.z));
		Engine.Step(0.1f);
		Assert.Empty(Object.FindObjectsOfType<Crate>());
	}

	[Fact]
	public void Half_crate_flies_up_and_the_way_the_player_faces_spins_and_goes_below_ten() {
		GameObject player = new GameObject("Player");
		HalfCrate right = Thrown<HalfCrate>();
		right.upSpeed = right.sideSpeed = 1;
		right.rotateSpeed = 90;
		Engine.Step(0.1f);
		// The player is turned to face left before the second half starts, so that half flies to
		// -x.
		player.transform.rotation.y = 180;
		HalfCrate left = Thrown<HalfCrate>();
		left.upSpeed = left.sideSpeed = 1;
		Engine.Step(0.1f);
		Rigidbody2D rightBody = right.GetComponent<Rigidbody2D>(), leftBody = left.GetComponent<Rigidbody2D>();
		Assert.True(rightBody.velocity.x > 0 && rightBody.velocity.y > 0);
		Assert.True(leftBody.velocity.x < 0 && leftBody.velocity.y > 0);
		Assert.NotEqual(0, rightBody.rotation);
		// Below y -10 a half removes itself in the next step.
		right.transform.position = new Vector3(0, -11, 0);
		Engine.Step(0.01f);
		Assert.Equal(left, Assert.Single(Object.FindObjectsOfType<HalfCrate>()));
	}

	[Fact]
	public void Debris_flies_by_its_tag_twice_as_high_in_a_special_move_held_at_z_minus_4() {
		// Head-tagged debris flies to +x, untagged debris to -x.
		DeadObject head = Thrown<DeadObject>("Head"), axe = Thrown<DeadObject>();
		head.upSpeed = head.sideSpeed = axe.upSpeed = axe.sideSpeed = 1;
		Engine.Step(0.1f);
		Player.specialMove = true;
		DeadObject specialHead = Thrown<DeadObject>("Head");
		specialHead.upSpeed = 1;
		Engine.Step(0.1f);
		Assert.True(head.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.True(axe.GetComponent<Rigidbody2D>().velocity.x < 0);
		// Gravity takes 0.981 a frame: the head has fallen for two frames, the special one for one.
		Assert.Equal(2 * (head.GetComponent<Rigidbody2D>().velocity.y + 2 * 0.981) - 0.981, specialHead.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.Equal(-4, head.transform.position.z);
		// Taken to y -45, the head is gone after the next step, leaving the axe and the special
		// head.
		head.transform.position = new Vector3(0, -45, 0);
		Engine.Step(0.1f);
		Assert.Equal(2, Object.FindObjectsOfType<DeadObject>().Length);
	}

	[Fact]
	public void Explosion_removes_itself_after_two_seconds() {
		new GameObject("Boom").AddComponent<Explosion>();
		Engine.Step(1.9f);
		// The explosion is still there at 1.9 s and gone once 2.1 s have passed.
		Assert.Single(Object.FindObjectsOfType<Explosion>());
		Engine.Step(0.2f);
		Assert.Empty(Object.FindObjectsOfType<Explosion>());
	}
}
