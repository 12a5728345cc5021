/*
 * Spawns enemy prefabs at fixed spawn points following a script keyed on LevelManager's phrase and
 * measure, checked once per bar through the static OnBar. A spawn is skipped when a collider on
 * the enemy or player hitbox layers already covers the point; otherwise the enemy and a spawn
 * effect appear there together. Phrases with no case, such as 0, 7, 13, 17 and 20, add no enemies.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    private static string[] spawnMaskLayers = {
        "Enemy Hitbox",
        "Player Hitbox"
    };

    public Enemy bassPrefab;
    public Enemy kbPrefab;
    public Enemy egPrefab;

    public Transform[] spawnPoints;
    public Transform spawnFX;

    private int spawnMask;
    private static EnemySpawner singleton;

    void Awake() {

    	// Builds one bitmask from both layer names for the overlap test in SpawnEnemy.
    	spawnMask		= LayerMask.GetMask(spawnMaskLayers);
    	singleton 		= this;
    }

    void Update() {
    }

    /// <summary>
    /// Index into spawnPoints; the script uses indices 0 to 5, so at least six points must be
    /// assigned.
    /// </summary>
    public void SpawnEnemy(Enemy enemyPrefab, int pointNdx) {
    	SpawnEnemy(enemyPrefab, spawnPoints[pointNdx]);
    }

    public void SpawnEnemy(Enemy enemyPrefab, Transform spawnPoint) {

        Vector3 pos = spawnPoint.position;

        // Check for collisions
        Collider2D coll = Physics2D.OverlapPoint(new Vector2(pos.x, pos.y), spawnMask);

        if(coll != null) {
            return;
        }

        // Spawn Effect
        Instantiate(enemyPrefab, pos, Quaternion.identity);
        // The effect appears at the same point after the enemy, and both are skipped together when
        // the point is blocked.
        Instantiate(spawnFX, pos, Quaternion.identity);
    }

    public static void OnPulse() {
    }

    public static void OnBar() {
        // Static entry for the bar callback; it relies on the instance stored in Awake.
        singleton._OnBar();
    }

    private void _OnBar() {

        // Each case also reads LevelManager.measure, so a spawn happens only on the bar whose
        // measure matches; measures not listed spawn nothing.
        switch(LevelManager.phrase) {

            /////// PHASE 1 ///////
            case 1: 
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 4);
                }
                break;

            case 2: 
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 0);
                }
                break;

            case 3:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(kbPrefab, 1); break;
                    case 2: SpawnEnemy(bassPrefab, 2); break;
                }
                break;

            case 4:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(bassPrefab, 0); break;
                    case 2: SpawnEnemy(kbPrefab, 2); break;
                }
                break;

            case 5:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(bassPrefab, 1); break;
                    case 2: SpawnEnemy(kbPrefab, 3); break;
                }
                break;

            case 6: 
                if(LevelManager.measure == 2) {
                    SpawnEnemy(kbPrefab, 4);
                    SpawnEnemy(kbPrefab, 5);
                }
                break;

            /////// PHASE 2 ///////

            case 8: 
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(egPrefab, 1); break;
                    case 2: SpawnEnemy(egPrefab, 2); break;
                }
                break;

            case 9: 
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(egPrefab, 3); break;
                    case 2: SpawnEnemy(egPrefab, 0); break;
                }
                break;

            case 10:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(egPrefab, 1); break;
                    case 2: SpawnEnemy(egPrefab, 2); break;
                    case 3: SpawnEnemy(egPrefab, 5); break;
                }
                break;

            case 11:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(egPrefab, 3); break;
                    case 2: SpawnEnemy(egPrefab, 0); break;
                    case 3: SpawnEnemy(egPrefab, 4); break;
                }
                break;

            /////// PHASE 3 ///////

            case 12: 
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 4);
                }
                break;

            case 14: 
                switch(LevelManager.measure) {
                    case 1: SpawnEnemy(bassPrefab, 0); break;
                    case 3: SpawnEnemy(egPrefab, 3); break;
                }
                break;

            case 15:
                switch(LevelManager.measure) {
                    case 1: SpawnEnemy(bassPrefab, 1); break;
                    case 3: SpawnEnemy(egPrefab, 2); break;
                }
                break;

                case 16:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(kbPrefab, 4); SpawnEnemy(egPrefab, 0); SpawnEnemy(egPrefab, 1); break;
                    case 2: SpawnEnemy(bassPrefab, 5); break;
                }
                break;

                case 18:
                switch(LevelManager.measure) {
                    case 0: SpawnEnemy(kbPrefab, 5); SpawnEnemy(egPrefab, 2); SpawnEnemy(egPrefab, 3); break;
                    case 2: SpawnEnemy(bassPrefab, 4); break;
                }
                break;

                case 19:
                switch(LevelManager.measure) {
                    // Three kbPrefab at once; any point already occupied is skipped by the overlap
                    // test.
                    case 2: 
                        SpawnEnemy(kbPrefab, 5); 
                        SpawnEnemy(kbPrefab, 2); 
                        SpawnEnemy(kbPrefab, 3); 
                        break;
                }
                break;

                // From phrase 21 on, spawns happen only on measure 0, in pairs through phrase 24
                // and singly from 25 to 27.
                case 21:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 0);
                    SpawnEnemy(bassPrefab, 2);
                }
                break;

                case 22:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(egPrefab, 1);
                    SpawnEnemy(egPrefab, 3);
                }
                break;

                case 23:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 1);
                    SpawnEnemy(bassPrefab, 3);
                }
                break;

                case 24:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(egPrefab, 0);
                    SpawnEnemy(egPrefab, 2);
                }
                break;

                case 25:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 4);
                }
                break;
	
                case 26:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 5);
                }
                break;

                case 27:
                if(LevelManager.measure == 0) {
                    SpawnEnemy(bassPrefab, 4);
                }
                break;

        }

    }

    public static void OnPhrase() {
    }

}
