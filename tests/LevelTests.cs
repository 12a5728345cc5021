using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the scripts keep static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests {

	// a beat is 25 steps of 0.02s, the first at step 1
	private static void Steps(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Step();
		}
	}

	[Fact]
	public void TheSongSpawnsTheFirstBassInPhraseOneAndItFires() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		Steps(17 * 25 + 1);

		Assert.Equal((1, 0, 1), (LevelManager.phrase, LevelManager.measure, LevelManager.beat));
		EnemyBass bass = Assert.Single(Object.FindObjectsOfType<EnemyBass>());
		Assert.Equal(spawner.spawnPoints[4].position, bass.transform.position);
		Assert.NotEmpty(Object.FindObjectsOfType<EnemyBullet>());
	}
}
