using UnityEngine;

public class LevelManager : MonoBehaviour {

	public enum Difficulty { Easy, Medium, Hard }
	public enum GameState { InPlay, GameOver }

	// 120 bpm: a beat every 0.5s, 4 beats a measure, 4 measures a phrase
	private const float BEAT_LENGTH = 0.5f;

	public static int beat;
	public static int measure;
	public static int phrase;

	public static Difficulty gameDifficulty;
	public static GameState gameState;

	private static float songTime;
	private static int pulseCount;

	void Awake() {

		beat 		= 0;
		measure 	= 0;
		phrase 		= 0;

		songTime 	= 0;
		pulseCount 	= 0;
		gameState 	= GameState.InPlay;
	}

	/* TIMING */

	void FixedUpdate() {

		if(gameState != GameState.InPlay) {
			return;
		}

		// the step nearest each beat, the first at time 0
		if(songTime + Time.fixedDeltaTime / 2 > pulseCount * BEAT_LENGTH) {

			beat 		= pulseCount % 4;
			measure 	= pulseCount / 4 % 4;
			phrase 		= pulseCount / 16;
			pulseCount++;

			ChordManager.OnPulse();
			EnemyManager.OnPulse();
			EnemySpawner.OnPulse();

			if(beat == 0) {
				EnemyManager.OnBar();
				EnemySpawner.OnBar();
			}

			if(beat == 0 && measure == 0) {
				EnemyManager.OnPhrase();
				EnemySpawner.OnPhrase();
			}
		}

		songTime += Time.fixedDeltaTime;
	}
}
