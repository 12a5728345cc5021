using UnityEngine;

public class Player : MonoBehaviour {

	public static Player singleton { get; private set; }

	public Collider2D myColl;

	public Vector3 position { get { return transform.position; } }

	void Awake() {

		singleton 	= this;
		myColl 		= GetComponent<Collider2D>();
	}

	/* STATUS */

	public void Die() {

		LevelManager.gameState = LevelManager.GameState.GameOver;

		singleton = null;
		Destroy(gameObject);
	}
}
