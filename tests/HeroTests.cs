/*
 * Checks the two hero scripts frame by frame: Player, built by Hero with its icons, clips and
 * special-move prefab, and PlayerWor, taken from the Round that Begin returns. Input comes through
 * Input.keys or the strike methods, hits through the static imHit flag or trigger contacts. The
 * tests read animator bools, played clips, and static health and flags.
 */
using UnityEngine;
using Xunit;

// Player and PlayerWor, the two hero controllers.
public class HeroTests : SceneTest {
	/// <summary>
	/// A zero-second step runs Start without moving the clock; the sword clip lasts 1 s, keeping
	/// the source busy that long.
	/// </summary>
	static Player Hero() {
		GameObject body = new GameObject("Player");
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		Player hero = body.AddComponent<Player>();
		hero.life1 = new GameObject("Life1");
		hero.life2 = new GameObject("Life2");
		hero.life3 = new GameObject("Life3");
		hero.swordSound = new AudioClip { length = 1 };
		hero.grunt = new AudioClip();
		hero.specialMudObject = new GameObject("Mud", false).transform;
		hero.spawnSpecial = new GameObject("Spot").transform;
		hero.spawnSpecial.position = new Vector3(2, 3, 0);
		Engine.Step(0);
		return hero;
	}

	[Fact]
	public void Player_turns_and_attacks_on_key_or_button_and_swings_once_the_source_is_free() {
		Player hero = Hero();
		Animator anim = hero.GetComponent<Animator>();
		AudioSource audio = hero.GetComponent<AudioSource>();
		Input.keys.Add("left");
		Engine.Step(0.1f);
		Assert.Equal(180, hero.transform.rotation.y);
		Assert.True(anim.GetBool("Attack"));
		Assert.False(anim.GetBool("Idle"));
		Assert.Single(audio.played);
		Input.keys.Clear();
		// This is the button path, with no key held.
		hero.RightStrike();
		Engine.Step(0.1f);
		Assert.Equal(0, hero.transform.rotation.y);
		Assert.True(anim.GetBool("Attack"));
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("Idle"));
		Assert.False(anim.GetBool("Attack"));
		Assert.Single(audio.played);
		// The first clip played at clock 0.1 and lasts until 1.1; this frame takes the clock to
		// 1.3, so the source is free and the second swing sound plays.
		Engine.Step(1);
		Assert.Equal(2, audio.played.Count);
	}

	[Fact]
	public void Player_hit_holds_over_the_special_move_which_holds_over_attacks() {
		Player hero = Hero();
		Animator anim = hero.GetComponent<Animator>();
		hero.SpecialMud();
		// The mud clone is the newest object, so its Transform comes last, at spawnSpecial's (2,
		// 3, 0).
		Assert.Equal(hero.spawnSpecial.position, Object.FindObjectsOfType<Transform>()[^1].position);
		Input.keys.Add("left");
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("Special"));
		Assert.False(anim.GetBool("Attack"));
		Player.imHit = true;
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("Hit"));
		Assert.False(anim.GetBool("Special"));
		// The hit shows for under 0.45 s: after 0.35 s and 0.1 s more it clears, and the special
		// move shows again.
		Engine.Step(0.35f);
		Engine.Step(0.1f);
		Assert.False(anim.GetBool("Hit"));
		Assert.True(anim.GetBool("Special"));
		Engine.Step(2.1f);
		Assert.True(Player.specialMove);
		// The special move ends within these two frames, and the held left key attacks again.
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("Attack"));
	}

	[Fact]
	public void Player_life_icons_go_off_and_health_zero_calls_game_over_once() {
		Player hero = Hero();
		Player.health = 2;
		Engine.Step(0.1f);
		Assert.False(hero.life3.activeSelf);
		Assert.True(hero.life2.activeSelf);
		Player.health = 1;
		Engine.Step(0.1f);
		Assert.False(hero.life2.activeSelf);
		Assert.True(hero.life1.activeSelf);
		Player.health = 0;
		Engine.Step(0.1f);
		Assert.False(hero.life1.activeSelf);
		Assert.True(GameMechanics.gameOver);
		// Health drops to -1 after game over, so health zero calls it only once.
		Assert.Equal(-1, Player.health);
		Player.Grunt();
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.Single(hero.GetComponent<AudioSource>().played, clip => clip == hero.grunt);
	}

	[Fact]
	public void PlayerWor_attacks_once_a_press_and_enemy_swords_cost_health_only_while_it_does_not() {
		PlayerWor hero = Begin().hero;
		Animator anim = hero.GetComponent<Animator>();
		Collider2D sword = GameObject.Find("EnemySword").GetComponent<Collider2D>();
		hero.LeftStrike();
		Engine.Step(0.1f);
		Assert.Equal(180, hero.transform.rotation.y);
		Assert.True(anim.GetBool("WorAttack"));
		Assert.Single(hero.GetComponent<AudioSource>().played);
		// While attacking, an enemy sword costs no health.
		hero.gameObject.SendMessage("OnTriggerEnter2D", sword);
		Assert.Equal(3, PlayerWor.health);
		Engine.Step(0.1f);
		Input.keys.Add("right");
		Engine.Step(0.1f);
		Assert.Equal(0, hero.transform.rotation.y);
		Assert.True(anim.GetBool("WorAttack"));
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.Equal(2, hero.GetComponent<AudioSource>().played.Count);
		Input.keys.Clear();
		Engine.Step(0.1f);
		Assert.False(anim.GetBool("WorAttack"));
		// An untagged collider costs nothing; the EnemySword one costs a point.
		hero.gameObject.SendMessage("OnTriggerEnter2D", new GameObject("Rock").AddComponent<Collider2D>());
		Assert.Equal(3, PlayerWor.health);
		hero.gameObject.SendMessage("OnTriggerEnter2D", sword);
		Assert.Equal(2, PlayerWor.health);
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("WorHit"));
		Assert.Equal(hero.grunt, hero.GetComponent<AudioSource>().played[^1]);
		// WorHit clears within 0.5 s.
		Engine.Step(0.4f);
		Engine.Step(0.1f);
		Assert.False(anim.GetBool("WorHit"));
		PlayerWor.health = 0;
		// Health does not fall below zero.
		hero.gameObject.SendMessage("OnTriggerEnter2D", sword);
		Assert.Equal(0, PlayerWor.health);
	}

	[Fact]
	public void PlayerWor_special_move_spawns_its_object_and_lasts_2_8_seconds() {
		PlayerWor hero = Begin().hero;
		hero.SpecialMud();
		Assert.Equal(1, Count("SpecialMud(Clone)"));
		// The move is still on at 2.75 s and off by 2.85 s, so it lasts about 2.8 s.
		Engine.Step(2.75f);
		Assert.True(PlayerWor.specialMove);
		Engine.Step(0.1f);
		Assert.False(PlayerWor.specialMove);
	}
}
