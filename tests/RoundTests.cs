/*
 * Runs GameMechanics through the example Round by stepping Engine with simulated seconds, then
 * checks its static score and count, Time.timeScale, GUI objects, saved best score and ad
 * requests. Each test starts from SceneTest's fresh scene. Most tests call Begin, so the round is
 * already running at normal speed before they step it.
 */
using UnityEngine;
using Xunit;

// GameMechanics: the round's flow, score, cooldown, spawning, game over and menu buttons.
public class RoundTests : SceneTest {
	[Fact]
	public void Start_freezes_the_round_and_the_buttons_run_and_pause_it() {
		Round round = new Round();
		GameMechanics.score = 5;
		// The first frame, before StartGame, resets score to 0 and count to 10 and freezes time at
		// 0.
		Engine.Step(0);
		Assert.Equal(0, GameMechanics.score);
		Assert.Equal(10, GameMechanics.count);
		Assert.Equal(0, Time.timeScale);
		round.mechanics.StartGame();
		Assert.Equal(1, Time.timeScale);
		round.mechanics.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(round.mechanics.pauseGUI.activeSelf);
		round.mechanics.UnPause();
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(7, false)]
	public void Score_texts_follow_the_score_and_only_a_beaten_best_is_saved_in_yellow(int best, bool beaten) {
		GameMechanics m = Begin().mechanics;
		PlayerPrefs.SetInt("BestScore", best);
		GameMechanics.score = 7;
		// Score texts change only in a frame, so one 0.1 s step is needed before reading them.
		Engine.Step(0.1f);
		Assert.Equal(new[] { "7", "7", "" + best, "Best: " + best }, new[] { m.scoreDisp.text, m.scoreGUI.text, m.bestScoreGUI.text, m.bestScoreTitleGUI.text });
		// With best 5 the score of 7 beats it, so 7 is saved and the best text turns yellow. With
		// best 7 the stored value stays 7 and the colour is not yellow.
		m.GameOver();
		Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(beaten, m.bestScoreGUI.color.Equals(Color.yellow));
	}

	[Fact]
	public void Cooldown_falls_to_the_special_button_and_the_special_move_sets_it_back() {
		Round round = Begin();
		GameMechanics m = round.mechanics;
		// 4.5 simulated seconds after the countdown starts at 10, its text reads "6". While it
		// runs, noSpecialButton is shown in place of specialMoveButton.
		Engine.Step(4.25f);
		Engine.Step(0.25f);
		Assert.Equal("6", m.countGUI.text);
		Assert.False(m.specialMoveButton.activeSelf);
		Assert.True(m.noSpecialButton.activeSelf);
		// This brings the total to 10 seconds, so the count reaches 0 and the special button
		// appears.
		Engine.Step(5.5f);
		Assert.Equal(0, GameMechanics.count);
		Assert.True(m.specialMoveButton.activeSelf);
		Assert.False(m.noSpecialButton.activeSelf);
		round.hero.SpecialMud();
		Assert.Equal(10, GameMechanics.count);
		// The buttons swap back only on the next frame after SpecialMud resets the count.
		Engine.Step(0.25f);
		Assert.False(m.specialMoveButton.activeSelf);
	}

	[Theory]
	[InlineData(9, 3, "Enemy1")]
	[InlineData(10, 3, "Enemy2")]
	[InlineData(20, 2, "Enemy3")]
	[InlineData(30, 1, "Enemy3")]
	[InlineData(40, 0.6f, "Enemy4")]
	[InlineData(41, 0.4f, "Enemy4")]
	public void Spawn_interval_and_enemy_follow_the_score_band(int score, float interval, string kind) {
		Begin();
		GameMechanics.score = score;
		// Stopping 0.05 s short of the interval shows no spawn yet, and 0.1 s more crosses it for
		// exactly one.
		Engine.Step(interval - 0.05f);
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
		Engine.Step(0.1f);
		Assert.Equal(kind + "(Clone)", Assert.Single(Object.FindObjectsOfType<Enemy>()).name);
	}

	[Fact]
	public void Each_spawn_stands_at_its_drawn_point_and_every_fourth_adds_enemy4_lower_and_a_short_wait() {
		GameMechanics m = Begin().mechanics;
		for (int spawn = 1; spawn <= 4; spawn++) {
			// At score 0 each 3.1 s step passes one 3 s interval. randomPoint below 3 picks
			// spawnPointA, otherwise spawnPointB. Enemies are expected back in creation order.
			Engine.Step(3.1f);
			Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
			Vector3 at = (m.randomPoint < 3 ? m.spawnPointA : m.spawnPointB).position;
			Assert.Equal(at, enemies[spawn - 1].transform.position);
			if (spawn == 4) {
				Assert.Equal("Enemy4(Clone)", enemies[4].name);
				Assert.Equal(new Vector3(at.x, at.y - 2, at.z), enemies[4].transform.position);
			}
		}
		// After the fourth spawn the next one comes 0.45 to 0.55 s later rather than after another
		// 3 s.
		Engine.Step(0.45f);
		Assert.Equal(5, Object.FindObjectsOfType<Enemy>().Length);
		Engine.Step(0.1f);
		Assert.Equal(6, Object.FindObjectsOfType<Enemy>().Length);
	}

	[Fact]
	public void Death_swaps_the_hero_then_asks_for_an_ad_and_shows_the_panel_once() {
		Round round = Begin();
		GameMechanics m = round.mechanics;
		int ads = AdmobAd.Instance().interstitialsAsked;
		// Two frames let the death be handled: Player is removed, one DeathChar clone appears and
		// life1 is hidden.
		PlayerWor.health = 0;
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(1, Count("DeathChar(Clone)"));
		Assert.False(round.hero.life1.activeSelf);
		Engine.Step(1);
		Assert.False(m.gameOverPanel.activeSelf);
		Assert.Equal(ads, AdmobAd.Instance().interstitialsAsked);
		// The panel and the interstitial request both land between 1.2 and 1.5 s after the death,
		// with time frozen.
		Engine.Step(0.3f);
		Assert.Equal(ads + 1, AdmobAd.Instance().interstitialsAsked);
		Assert.True(m.gameOverPanel.activeSelf);
		Assert.False(m.mainGUI.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// A later frame adds no second DeathChar, and health has moved to -1.
		Engine.Step(0.1f);
		Assert.Equal(1, Count("DeathChar(Clone)"));
		Assert.Equal(-1, PlayerWor.health);
	}

	[Fact]
	public void Menu_buttons_load_quit_mute_and_rate() {
		GameMechanics m = Begin().mechanics;
		// Restart reloads whatever level is current, here 2.
		Application.loadedLevel = 2;
		m.Restart();
		Assert.Equal(2, Application.levelAsked);
		m.TitleScreen();
		Assert.Equal("Title", Application.levelAsked);
		m.Quit();
		Assert.True(Application.quit);
		m.SoundOff();
		Assert.Equal(0, m.GetComponent<AudioSource>().volume);
		m.SoundOn();
		Assert.Equal(1, m.GetComponent<AudioSource>().volume);
		m.Rate();
		Assert.StartsWith("market://details?id=", Assert.Single(Application.urlsOpened));
	}

	[Fact]
	public void The_example_round_plays_to_game_over() {
		Round round = Begin();
		int ads = AdmobAd.Instance().interstitialsAsked;
		// The cap of 4000 frames of 0.05 s allows 200 simulated seconds for the round to end.
		for (int frame = 0; frame < 4000 && !round.mechanics.gameOverPanel.activeSelf; frame++)
			round.Frame(0.05f);
		Assert.True(round.mechanics.gameOverPanel.activeSelf);
		Assert.True(GameMechanics.score > 0);
		Assert.Equal(GameMechanics.score, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(ads + 1, AdmobAd.Instance().interstitialsAsked);
	}
}
