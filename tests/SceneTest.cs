using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, with the scripts' static state as a new run of the game finds it.
public abstract class SceneTest {
	protected SceneTest() {
		Engine.Reset();
		GameMechanics.gameOver = false;
		Player.imHit = Player.specialMove = Player.gruntSound = false;
		PlayerWor.specialMove = PlayerWor.gruntSound = false;
	}

	// The example's round, started as the start button does.
	protected static Round Begin() {
		Round round = new Round();
		Engine.Step(0);
		round.mechanics.StartGame();
		return round;
	}

	protected static int Count(string name) => System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length;
}
