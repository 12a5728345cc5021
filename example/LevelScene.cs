using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// What Unity's scene, prefabs and project settings hold for the level: built anew on the engine's stand-in.
public static class LevelScene {

	public const int ENEMY = 8, PLAYER = 9, BULLET = 10, WALL = 11, SUPERPOSED = 12;

	private static List<GameObject> scene;

	public static EnemySpawner Build(LevelManager.Difficulty difficulty) {

		Engine.Clear();
		Engine.layers[ENEMY] 		= "Enemy Hitbox";
		Engine.layers[PLAYER] 		= "Player Hitbox";
		Engine.layers[BULLET] 		= "Enemy Bullet";
		Engine.layers[WALL] 		= "Wall";
		Engine.layers[SUPERPOSED] 	= "Superposed Bullet";
		Physics2D.IgnoreLayerCollision(SUPERPOSED, SUPERPOSED);

		scene = new List<GameObject>();
		LevelManager.gameDifficulty = difficulty;
		Add<LevelManager>("LevelManager", 0, Vector2.zero);

		// each note a scale degree, C 0 to B 6
		Add<ChordManager>("ChordManager", 0, Vector2.zero).chordDB = new[] { "FADC", "ACEG", "EGBD", "DFAC", "GBDE", "CEGB" }
			.Select(name => new Chord { name = name, notes = name.Select(letter => (letter - 'C' + 7) % 7).ToArray() }).ToArray();

		AudioResourceManager sound 	= Add<AudioResourceManager>("AudioResourceManager", 0, Vector2.zero);
		sound.playerInst 			= AddInstrument("Player");
		sound.trebleInst 			= AddInstrument("Treble");
		sound.baritoneInst 			= AddInstrument("Baritone");
		sound.bassInst 				= AddInstrument("Bass");

		Add<EnemyManager>("EnemyManager", 0, Vector2.zero);

		Add<Player>("Player", PLAYER, Vector2.zero).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);

		AddWall(new Vector2(0, 6.5f), new Vector2(18, 1));
		AddWall(new Vector2(0, -6.5f), new Vector2(18, 1));
		AddWall(new Vector2(-8.5f, 0), new Vector2(1, 14));
		AddWall(new Vector2(8.5f, 0), new Vector2(1, 14));

		EnemyBullet plus 	= MakeBullet("Bullet +", true);
		EnemyBullet minus 	= MakeBullet("Bullet -", false);
		Transform deathFX 	= new GameObject("Death FX").transform;

		EnemyBass bass 				= MakeEnemy<EnemyBass>("Bass", 64, plus, minus, deathFX);
		bass.numBulletsInSpread 	= 9;

		EnemyKB kb 					= MakeEnemy<EnemyKB>("Keyboard", 48, plus, minus, deathFX);
		kb.spreadAngle 				= 60;
		kb.numBulletsInSpread 		= 6;
		kb.nominalDistance 			= 3;
		kb.thrust 					= 2;

		EnemyGuitar guitar 			= MakeEnemy<EnemyGuitar>("Guitar", 32, plus, minus, deathFX);
		guitar.scatterAngle 		= 10;
		guitar.cooldown 			= 0.3f;
		guitar.thrust 				= 1.5f;
		guitar.maxBurst 			= 3;

		EnemySpawner spawner 	= Add<EnemySpawner>("EnemySpawner", 0, Vector2.zero);
		spawner.bassPrefab 		= bass;
		spawner.kbPrefab 		= kb;
		spawner.egPrefab 		= guitar;
		spawner.spawnFX 		= new GameObject("Spawn FX").transform;
		// seen from the player, each point lies between the bass's ring lines at every difficulty
		spawner.spawnPoints 	= new[] { new Vector2(-2.6f, 3.1f), new Vector2(2.6f, 3.1f), new Vector2(-3.9f, 0.7f), new Vector2(3.9f, 0.7f), new Vector2(-1.4f, -3.8f), new Vector2(1.4f, -3.8f) }
			.Select((point, i) => Add<Transform>("Spawn Point " + i, 0, point)).ToArray();

		// loaded: now it wakes
		foreach(GameObject go in scene) {
			go.SetActive(true);
		}
		return spawner;
	}

	private static T Add<T>(string name, int layer, Vector2 position) where T : Component, new() {

		GameObject go 			= new GameObject(name) { layer = layer };
		go.transform.position 	= position;
		scene.Add(go);

		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	private static Instrument AddInstrument(string name) {

		Instrument inst = Add<Instrument>(name, 0, Vector2.zero);
		inst.clips 		= Enumerable.Range(0, 21).Select(note => new AudioClip { name = name + " " + note }).ToArray();
		return inst;
	}

	private static void AddWall(Vector2 position, Vector2 size) {
		Add<BoxCollider2D>("Wall", WALL, position).size = size;
	}

	/* PREFABS: inactive until copied */

	private static EnemyBullet MakeBullet(string name, bool polarity) {

		GameObject go = new GameObject(name) { layer = BULLET };
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.15f, 0.15f);

		// a serialized protected field, set as Unity's loader sets it
		EnemyBullet bullet = go.AddComponent<EnemyBullet>();
		typeof(EnemyBullet).GetField("polarity", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bullet, polarity);
		return bullet;
	}

	private static T MakeEnemy<T>(string name, float hp, EnemyBullet plus, EnemyBullet minus, Transform deathFX) where T : Enemy, new() {

		GameObject go = new GameObject(name) { layer = ENEMY };
		go.AddComponent<BoxCollider2D>().size 	= new Vector2(0.6f, 0.6f);
		go.AddComponent<Rigidbody2D>().drag 	= 1;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AudioSource>();

		T enemy 				= go.AddComponent<T>();
		enemy.hp 				= hp;
		enemy.plusBullet 		= plus;
		enemy.minusBullet 		= minus;
		enemy.DeathFX 			= deathFX;
		enemy.damageParticles 	= go.AddComponent<ParticleSystem>();
		return enemy;
	}
}
