// The start: plays one round on the stand-in engine, doing Unity's part, and prints what the scripts do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

Round round = new Round();
GameMechanics mechanics = round.mechanics;
AdmobAd ads = AdmobAd.Instance();
// A zero-second frame runs Start on each enabled script of an active object without moving time,
// so the background is already picked when it is printed.
round.Frame(0);
Console.WriteLine($"background: {round.background.sprite.name}");
mechanics.StartGame();

List<Enemy> alive = new List<Enemy>();
// These hold the previous frame's values; each pass prints only what changed since then and
// refreshes them at the end of the loop.
int lives = Lives();
float count = GameMechanics.count;
bool special = false, over = false;
int asked = ads.interstitialsAsked;
while (!mechanics.gameOverPanel.activeSelf) {
	round.Frame(0.05f);
	Enemy[] enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
	// Enemies present now but not last frame are printed as spawns, and those gone since last
	// frame as kills; the side is A when x matches spawn point A, else B.
	foreach (Enemy enemy in enemies.Except(alive))
		Console.WriteLine($"spawn: {Kind(enemy)} at {(enemy.transform.position.x == mechanics.spawnPointA.position.x ? "A" : "B")}");
	foreach (Enemy enemy in alive.Except(enemies))
		Console.WriteLine($"kill: {Kind(enemy)}, score {GameMechanics.score}");
	alive = enemies.ToList();
	if (Lives() < lives)
		Console.WriteLine($"life lost: {Lives()} left");
	if (PlayerWor.specialMove && !special)
		Console.WriteLine("special move");
	if (GameMechanics.count > count)
		Console.WriteLine($"cooldown reset: {mechanics.countGUI.text}");
	// Find skips inactive objects, so this turns true once the Player object is removed or turned
	// off, and over keeps the message to one frame.
	bool heroGone = GameObject.Find("Player") == null;
	if (heroGone && !over)
		Console.WriteLine($"game over: score {mechanics.scoreGUI.text}, best {mechanics.bestScoreGUI.text}"
			+ (mechanics.bestScoreGUI.color.Equals(Color.yellow) ? " (new best)" : ""));
	if (ads.interstitialsAsked > asked)
		Console.WriteLine("ad: interstitial asked for");
	lives = Lives();
	count = GameMechanics.count;
	special = PlayerWor.specialMove;
	over = heroGone;
	asked = ads.interstitialsAsked;
}
Console.WriteLine($"panel: game over shown, main GUI {(mechanics.mainGUI.activeSelf ? "shown" : "hidden")}, time scale {Time.timeScale}");

round.social.ShareButton();
Engine.Step(0.05f);
AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
// Each call recorded on the activity is taken to carry a Java object as its first argument, and
// the calls made on that object are printed.
foreach (var started in activity.calls)
	foreach (var call in ((AndroidJavaObject)started.args[0]).calls)
		Console.WriteLine($"intent: {call.method} {string.Join(" ", call.args)}");
round.social.Sharetweet();
round.social.RateButton();
foreach (string url in Application.urlsOpened)
	Console.WriteLine($"url opened: {url}");
mechanics.Restart();
Console.WriteLine($"level asked for: {Application.levelAsked}");

int Lives() => new[] { round.hero.life1, round.hero.life2, round.hero.life3 }.Count(life => life.activeSelf);
// Instantiate appends (Clone) to copies, so Enemy2(Clone) prints as Enemy2.
static string Kind(Enemy enemy) => enemy.gameObject.name.Replace("(Clone)", "");
