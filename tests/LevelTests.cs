using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the scripts keep static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests {

	public LevelTests() {
		Random.InitState(1);
	}

	// a beat is 25 steps of 0.02s, the first at step 1
	private static void Steps(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Step();
		}
	}

	// the bullets that each step brought, for the steps that brought some
	private static List<EnemyBullet[]> Volleys(int steps) {

		var seen 	= new HashSet<EnemyBullet>(Object.FindObjectsOfType<EnemyBullet>());
		var volleys = new List<EnemyBullet[]>();
		for(int i = 0; i < steps; i++) {
			Engine.Step();
			EnemyBullet[] fresh = Object.FindObjectsOfType<EnemyBullet>().Where(seen.Add).ToArray();
			if(fresh.Length > 0) {
				volleys.Add(fresh);
			}
		}
		return volleys;
	}

	private static Vector2 Velocity(Component comp) {
		return comp.GetComponent<Rigidbody2D>().velocity;
	}

	private static Vector2 Sum(EnemyBullet[] volley, System.Func<EnemyBullet, Vector2> value) {
		return volley.Aggregate(Vector2.zero, (sum, b) => sum + value(b));
	}

	private static float Dot(Vector2 a, Vector2 b) {
		return a.normalized.x * b.normalized.x + a.normalized.y * b.normalized.y;
	}

	private static Vector2 ToPlayer(Component comp) {
		return Player.singleton.position - comp.transform.position;
	}

	private static EnemyBullet Shoot(EnemyBullet prefab, float x, float y, float facingAngle) {
		return EnemyBullet.SpawnBullet(prefab, 0, 0, new Vector3(x, y, 0), facingAngle, 2.4f, false);
	}

	[Fact]
	public void TheSongSpawnsTheFirstBassInPhraseOneAndItFires() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		Steps(24 * 25 + 1);

		Assert.Equal((1, 2, 0), (LevelManager.phrase, LevelManager.measure, LevelManager.beat));
		Assert.Equal("ACEG", ChordManager.currentChord.name);
		EnemyBass bass = Assert.Single(Object.FindObjectsOfType<EnemyBass>());
		Assert.Equal(spawner.spawnPoints[4].position, bass.transform.position);
		Assert.NotEmpty(Object.FindObjectsOfType<EnemyBullet>());
	}

	[Fact]
	public void TheChordFollowsTheSongAndGivesNotesAndClips() {

		LevelScene.Build(LevelManager.Difficulty.Hard);
		(LevelManager.phrase, LevelManager.measure, LevelManager.beat) = (16, 3, 2);
		ChordManager.OnPulse();
		Assert.Equal("DFAC", ChordManager.currentChord.name);

		LevelManager.beat = 3;
		ChordManager.OnPulse();
		Chord chord = ChordManager.currentChord;
		Assert.Equal("EGBD", chord.name);

		// E G B D: 2 4 6 1, an octave 7 up, past the third octave the root
		Assert.Equal(new[] { 1, 13, 18, 2 }, new[] { 3, 6, 9, 12 }.Select(pos => Chord.GetNote(chord, pos)));

		Instrument bass = AudioResourceManager.iBass;
		bass.clips 		= bass.clips.Take(18).ToArray();
		Assert.Equal("Bass 13", bass.GetNoteClip(6).name);
		Assert.Null(bass.GetNoteClip(9));
	}

	[Fact]
	public void AHeldSpawnPointGetsNoEnemyAndAFreeOneGetsItsEnemyAndEffect() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		spawner.SpawnEnemy(spawner.bassPrefab, 4);
		spawner.SpawnEnemy(spawner.kbPrefab, 4);
		spawner.SpawnEnemy(spawner.kbPrefab, Player.singleton.transform);

		Assert.Single(Object.FindObjectsOfType<EnemyBass>());
		Assert.Empty(Object.FindObjectsOfType<EnemyKB>());
		Assert.Equal(spawner.spawnPoints[4].position, Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Spawn FX").position);
	}

	[Fact]
	public void TheBassFiresFourRingsAMeasureOfAlternatingPolarity() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		spawner.SpawnEnemy(spawner.bassPrefab, 4);
		List<EnemyBullet[]> volleys = Volleys(200);

		Assert.Equal(Enumerable.Repeat(9, 8), volleys.Select(volley => volley.Length));
		Assert.All(volleys, (volley, i) => Assert.All(volley, b => Assert.Equal(i % 2 == 0 ? "Bullet +" : "Bullet -", b.name)));
		Assert.All(volleys, volley => Assert.True(Sum(volley, Velocity).magnitude < 0.01f));

		AudioSource sound = Object.FindObjectsOfType<EnemyBass>()[0].GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.StartsWith("Bass ", sound.clip.name);
	}

	[Fact]
	public void TheKeyboardAimsItsFansAndKeepsItsDistance() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		spawner.SpawnEnemy(spawner.kbPrefab, 1);
		Steps(1);
		EnemyKB kb 		= Object.FindObjectsOfType<EnemyKB>()[0];
		float far 		= ToPlayer(kb).magnitude;
		List<EnemyBullet[]> volleys = Volleys(60);

		Assert.True(ToPlayer(kb).magnitude < far);
		Assert.Equal(new[] { 6, 5, 6, 5 }, volleys.Select(volley => volley.Length));
		Assert.All(volleys, volley => Assert.True(Dot(Sum(volley, Velocity), (Vector2)Player.singleton.position - Sum(volley, b => b.transform.position) / volley.Length) > 0.999f));
		Assert.StartsWith("Baritone ", kb.GetComponent<AudioSource>().clip.name);

		spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		Player.singleton.transform.position = new Vector3(2, 2, 0);
		spawner.SpawnEnemy(spawner.kbPrefab, 1);
		Steps(1);
		kb 				= Object.FindObjectsOfType<EnemyKB>()[0];
		float near 		= ToPlayer(kb).magnitude;
		Steps(20);

		Assert.True(ToPlayer(kb).magnitude > near);

		// from 4, a step at most each beat: the outline's blue is 1 at 4, 0.75 at 3 and 5
		spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		Steps(1);
		for(int point = 0; point < spawner.spawnPoints.Length; point++) {
			spawner.SpawnEnemy(spawner.kbPrefab, point);
		}
		Steps(25);
		float[] blues = Object.FindObjectsOfType<EnemyKB>().Select(e => e.GetComponent<MeshRenderer>().material.GetColor("_OutlineColor").b).ToArray();
		Assert.All(blues, blue => Assert.Contains(blue, new[] { 0.75f, 1f }));
		Assert.Contains(0.75f, blues);
	}

	[Fact]
	public void TheGuitarChasesThePlayerAndFlipsPolarityAfterABurst() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		spawner.SpawnEnemy(spawner.egPrefab, 1);
		List<EnemyBullet[]> volleys = Volleys(65);

		EnemyGuitar guitar 	= Object.FindObjectsOfType<EnemyGuitar>()[0];
		float heading 		= guitar.GetComponent<Rigidbody2D>().rotation * Mathf.Deg2Rad;
		Assert.True(Dot(new Vector2(-Mathf.Sin(heading), Mathf.Cos(heading)), ToPlayer(guitar)) > 0.99f);
		Assert.True(Dot(Velocity(guitar), ToPlayer(guitar)) > 0.99f);
		Assert.Equal(new[] { "Bullet +", "Bullet +", "Bullet +", "Bullet -" }, volleys.Select(volley => Assert.Single(volley).name));
		Assert.StartsWith("Treble ", guitar.GetComponent<AudioSource>().clip.name);
	}

	[Theory]
	[InlineData(LevelManager.Difficulty.Easy, 3, 2, 0.9f)]
	[InlineData(LevelManager.Difficulty.Medium, 6, 4, 0.6f)]
	[InlineData(LevelManager.Difficulty.Hard, 9, 6, 0.3f)]
	public void TheDifficultySetsTheBulletsAndTheCooldown(LevelManager.Difficulty difficulty, int bassBullets, int kbBullets, float cooldown) {

		EnemySpawner spawner = LevelScene.Build(difficulty);
		spawner.SpawnEnemy(spawner.bassPrefab, 0);
		spawner.SpawnEnemy(spawner.kbPrefab, 1);
		spawner.SpawnEnemy(spawner.egPrefab, 2);
		Steps(1);

		Assert.Equal(bassBullets, Object.FindObjectsOfType<EnemyBass>()[0].numBulletsInSpread);
		Assert.Equal(kbBullets, Object.FindObjectsOfType<EnemyKB>()[0].numBulletsInSpread);
		Assert.Equal(cooldown, Object.FindObjectsOfType<EnemyGuitar>()[0].cooldown, 4);
	}

	[Fact]
	public void ABulletThatReachesThePlayerEndsTheGame() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		spawner.SpawnEnemy(spawner.bassPrefab, 4);
		Shoot(spawner.bassPrefab.plusBullet, 0, -1, 0);
		Steps(20);

		Assert.Equal(LevelManager.GameState.GameOver, LevelManager.gameState);
		Assert.Null(Player.singleton);
		Assert.Empty(Object.FindObjectsOfType<Player>());

		var song = (LevelManager.phrase, LevelManager.measure, LevelManager.beat);
		Assert.Empty(Volleys(50));
		Assert.Equal(song, (LevelManager.phrase, LevelManager.measure, LevelManager.beat));
	}

	[Fact]
	public void BulletsOfOnePolaritySuperposeAndOfOppositePolarityCancel() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		EnemyBullet plus = spawner.bassPrefab.plusBullet, minus = spawner.bassPrefab.minusBullet;
		Shoot(plus, -2, 2, -90);
		Shoot(plus, 2, 2, 90);
		Shoot(plus, -2, -2, -90);
		Shoot(minus, 2, -2, 90);
		Steps(45);

		EnemyBullet[] left = Object.FindObjectsOfType<EnemyBullet>();
		Assert.Equal(3, left.Length);
		Assert.All(left, b => Assert.True(b.gameObject.layer == LevelScene.SUPERPOSED && b.transform.position.y > 1));
	}

	[Fact]
	public void DamageFallsWithFrequencyDistanceAndTheEnemyDiesOnce() {

		EnemySpawner spawner = LevelScene.Build(LevelManager.Difficulty.Hard);
		Steps(1);
		spawner.SpawnEnemy(spawner.kbPrefab, 1);
		Steps(1);

		// its frequency is 4 until the next beat
		EnemyKB kb = Object.FindObjectsOfType<EnemyKB>()[0];
		Collider2D coll = kb.GetComponent<Collider2D>();
		Assert.Equal(new[] { 32f, 24f, 20f, 12f }, new[] { 4, 5, 2, 0 }.Select(freq => { kb.TakeDamage(freq); return kb.hp; }));
		Assert.Equal(4 + 2 + 1 + 2, kb.damageParticles.particleCount);

		kb.TakeDamage(4);
		kb.Die();
		Vector3 place = kb.transform.position;
		Steps(1);

		Assert.Null(EnemyManager.GetEnemy(coll));
		Assert.Empty(Object.FindObjectsOfType<EnemyKB>());
		Assert.Equal(place, Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Death FX").position);
	}
}
