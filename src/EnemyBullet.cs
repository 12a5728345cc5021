/*
 * Moves an enemy bullet and registers it with EnemyManager so collision code can recognise a
 * bullet partner. A collision kills the player if the player was hit and then ends the bullet. Two
 * colliding bullets of the same polarity merge into three new bullets around the contact point,
 * placed on a separate layer.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	private const float SUPERPOSITION_DIST = 0.3f;
	private const int SUPERPOSITION_LAYER = 12;

	[SerializeField] 
    protected bool polarity;

	private Rigidbody2D myRB;
	private Collider2D myColl;

	public void Init(Vector2 position, float rotation, float speed) {

		EnemyManager.RegisterBullet(GetComponent<Collider2D>(), this);

		myRB = GetComponent<Rigidbody2D>();
		myColl = GetComponent<Collider2D>();

		myRB.position = position;
		myRB.rotation = rotation;

		float rad = rotation * Mathf.Deg2Rad;
		// Angle 0 moves up and 90 moves left, the same convention as the Quaternion.Euler spawn
		// offset in SpawnBullet.
		myRB.velocity = new Vector2(-Mathf.Sin(rad), Mathf.Cos(rad)) * speed;
	}

	public void OnCollisionEnter2D(Collision2D coll) {

		if(Player.singleton != null && coll.collider == Player.singleton.myColl) {
			Player.singleton.Die();
		}

		// superimpose if the other collider is a bullet
		EnemyBullet superposeCandidate = EnemyManager.GetBullet(coll.collider);
		Die(superposeCandidate, coll.contacts[0].point);
	}

	public void Die(EnemyBullet superposeCandidate, Vector2 contactPoint) {

		// edge case guard
		if(!myColl.enabled) {
			return;	
		}

		// superposition
		if(superposeCandidate != null && superposeCandidate.polarity == this.polarity) {

			// Kill it
			superposeCandidate.Die(null, contactPoint);

			// Spawn 3 emitters from your position and where the bullet was hit
			int emitDir = Random.Range(0, 360);
			// speed may be 0 if bullet was the pattern root
			float bulletSpeed = myRB.velocity.magnitude;
			if(bulletSpeed <= 1) {
				bulletSpeed = 1;
			}

			// The clones copy this bullet, keeping its polarity; they sit 0.3 from the contact
			// point at 0, 90 and 180 degrees and move out 120 degrees apart.
			SpawnBullet(this, 0, SUPERPOSITION_DIST, contactPoint, emitDir, bulletSpeed, true);
			SpawnBullet(this, 90, SUPERPOSITION_DIST, contactPoint, emitDir + 120, bulletSpeed, true);
			SpawnBullet(this, 180, SUPERPOSITION_DIST, contactPoint, emitDir + 240, bulletSpeed, true);

		}

		EnemyManager.DeregisterBullet(this);
		myColl.enabled = false;
		Destroy(gameObject);
	}

	/* Static methods for spawning bullets in emitter formations */

	public static EnemyBullet SpawnBullet(EnemyBullet src, float spawnAngle, float dist, Vector3 sourcePos, float facingAngle, float speed, bool superposed) {

		EnemyBullet clone 	= Instantiate(src);

		Vector3 dir 		= Quaternion.Euler(0, 0, spawnAngle) * Vector3.up * dist;
		Vector3 spawnPos 	= sourcePos + dir;

        clone.Init(spawnPos, facingAngle, speed);

        if (superposed) {
			clone.gameObject.layer = SUPERPOSITION_LAYER;
		}

		return clone;
	}


}
