/*
 * Keeps two-way maps between colliders and live enemies or bullets, so collision code can turn a
 * collider into its object and removal can find the collider again. It runs each enemy's
 * CustomFixedUpdate only while the level is in play, and forwards pulse, bar and phrase callbacks
 * to every registered enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	private static EnemyManager singleton;

    private static Dictionary<Collider2D, Enemy>        enemyLookup;
    private static Dictionary<Enemy, Collider2D>        enemyReverseLookup;

    private static Dictionary<Collider2D, EnemyBullet>  bulletLookup;
    private static Dictionary<EnemyBullet, Collider2D>  bulletReverseLookup;

	void Awake () {

		// The maps are built here, so any RegisterEnemy or RegisterBullet call must come after
		// this Awake has run.
		singleton = this;

		enemyLookup             = new Dictionary<Collider2D, Enemy>();
		enemyReverseLookup 		= new Dictionary<Enemy, Collider2D>();

        bulletLookup            = new Dictionary<Collider2D, EnemyBullet>();
        bulletReverseLookup     = new Dictionary<EnemyBullet, Collider2D>();
	}

    void FixedUpdate() {

        if(LevelManager.gameState == LevelManager.GameState.InPlay) {
            foreach(Enemy enemy in enemyReverseLookup.Keys) {
                enemy.CustomFixedUpdate();    
            }   
        }
    }

    /* TIMING CALLBACKS */

    public static void OnPulse() {

        foreach(Enemy enemy in enemyReverseLookup.Keys) {
            enemy.OnPulse();    
        } 
    }

    public static void OnBar() {

        foreach(Enemy enemy in enemyReverseLookup.Keys) {
            enemy.OnBar();    
        }   
    }

    public static void OnPhrase() {

        foreach(Enemy enemy in enemyReverseLookup.Keys) {
            enemy.OnPhrase();    
        }   
    }

    /* Enemies */

    public static Enemy GetEnemy(Collider2D argCollider) {

        // Unregistered colliders give null rather than throwing.
        if(!enemyLookup.ContainsKey(argCollider)) {
            return null;
        }

        return enemyLookup[argCollider];
    }

    public static void RegisterEnemy(Collider2D argCollider, Enemy enemy) {

    	// Add throws for a collider or enemy that is already registered, so each enemy must
    	// register exactly once.
    	enemyLookup.Add(argCollider, enemy);
    	enemyReverseLookup.Add(enemy, argCollider);
   	}

    public static void DeregisterEnemy(Enemy enemy) {

        // The indexer throws if the enemy is not registered; the dying flag in Enemy.Die keeps
        // this to one call per enemy.
        Collider2D argCollider = enemyReverseLookup[enemy];

    	enemyReverseLookup.Remove(enemy);
    	enemyLookup.Remove(argCollider);
    }

    /* Bullets */
    
    public static EnemyBullet GetBullet(Collider2D argCollider) {

        // EnemyBullet uses this to tell a bullet partner from any other collider; colliders that
        // are not registered bullets give null.
        if(!bulletLookup.ContainsKey(argCollider)) {
            return null;
        }

        return bulletLookup[argCollider];
    }

    public static void RegisterBullet(Collider2D argCollider, EnemyBullet bull) {

    	bulletLookup.Add(argCollider, bull);
    	bulletReverseLookup.Add(bull, argCollider);
   	}

    public static void DeregisterBullet(EnemyBullet bull) {

        Collider2D argCollider = bulletReverseLookup[bull];

    	bulletReverseLookup.Remove(bull);
    	bulletLookup.Remove(argCollider);
    }

}
