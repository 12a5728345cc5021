/*
 * Base for enemies: Start caches components, registers the hitbox with EnemyManager and then calls
 * the subclass's OnStart hook. EnemyManager drives CustomFixedUpdate and the pulse, bar and phrase
 * hooks, while subclasses fire through SpawnBullet, whose prefab follows the current polarity. The
 * frequency set by a subclass both tints the outline and scales the damage taken.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour {

	protected int effectiveFrequency { get { return frequency % 4; } }

	public float hp;
	public EnemyBullet plusBullet;
	public EnemyBullet minusBullet;

	public Transform DeathFX;
	public ParticleSystem damageParticles;

	protected int frequency = 0;
	protected bool polarity;
	protected bool dying;

	protected Collider2D myCollider;
	protected Transform myTrans;
	protected Rigidbody2D myRB;
	protected MeshRenderer myRenderer;
	protected AudioSource myAudio;

	void Awake() {

		myAudio 	= GetComponent<AudioSource>();

		frequency 	= 0;
	}

	void Start() {

		dying 		= false;

		myCollider 	= GetComponentInChildren<Collider2D>();
		myRenderer 	= GetComponentInChildren<MeshRenderer>();
		myTrans 	= transform;
		myRB 		= GetComponent<Rigidbody2D>();

		EnemyManager.RegisterEnemy(myCollider, this);

		OnStart();
	}

	protected abstract void Fire();

	public abstract void CustomFixedUpdate();

	protected void SpawnBullet(float spawnAngle, float dist, float facingAngle, float speed) {
		EnemyBullet.SpawnBullet(polarity ? plusBullet : minusBullet, spawnAngle, dist, myTrans.position, facingAngle, speed, false);
	}

	public virtual void OnPulse() {

	}

	public virtual void OnBar() {

	}

	public virtual void OnPhrase() {

	}

	protected virtual void OnStart() {

	}

	/* STATUS */

	protected void SetFrequency(int newFreq) {

		// Frequencies fold around 4 for colour: 0 gives red (1, 0.125, 0), 4 gives blue (0, 0.125,
		// 1), and 6 folds to 2, giving (0.5, 0.125, 0.5).
		this.frequency = newFreq;

		int fixFreq = frequency;
		if(fixFreq > 4) {
			fixFreq = 8 - fixFreq;
		}

		Color col = new Color((4 - fixFreq) * 0.25f, 0.125f, fixFreq * 0.25f, 1);
		myRenderer.material.SetColor("_OutlineColor", col);
	}

	public void TakeDamage(int dmgFrequency) {

		// Damage is 16 on an exact frequency match, 8 at distance 1 and 4 at distance 2; distances
		// above 2 are treated as 1, so a hit at 0 on frequency 4 costs 8.
		int dist = Mathf.Abs(dmgFrequency - this.frequency);
		if(dist > 2) {
			dist = 1;
		}

		switch(dist) {
			case 0: hp -= 16; 	break;
			case 1: hp -= 8;  	break;
			default: hp -= 4; 	break;
		}

		DisplayDamage(dist);

		if(hp <= 0) {
			Die();
		}
	}

	public void Die() {

		// Stops a repeat call from deregistering twice, which would throw in the dictionary
		// lookup, or from spawning a second death effect.
		if(dying) {
			return;
		}

		dying = true;

		EnemyManager.DeregisterEnemy(this);
		Destroy(gameObject);
		Instantiate(DeathFX, transform.position, Quaternion.identity);

	}

	private void DisplayDamage(int damageLevel) {

		Color bc = myRenderer.material.GetColor("_OutlineColor");

		switch(damageLevel) {
			case 0:
				damageParticles.startColor = bc;
				damageParticles.startSize = 1f;
				damageParticles.Emit(4);
				break;
			case 1: 
				bc.a = bc.a / 2f; bc.g = (bc.r + bc.b) / 4;
				damageParticles.startColor = bc;
				damageParticles.startSize = 0.6f;
				damageParticles.Emit(2);
				break;
			default: 	
				bc.a /= 4;
				bc.b = bc.g = bc.r = (bc.r + bc.b) / 4;
				damageParticles.startColor = bc;
				damageParticles.startSize = 0.1f;
				damageParticles.Emit(1);
				break;
		}
	}

}
