/*
 * Enemy that holds at about nominalDistance from the player, pushing in when farther and out when
 * closer, and fires a fan of bullets four times per bar that alternates between two interleaved
 * patterns. Its frequency random-walks by at most one step on each pulse.
 */
using UnityEngine;

public class EnemyKB : Enemy {

	public float spreadAngle;  
	public int numBulletsInSpread;  
    public float nominalDistance;
    public float thrust;

    private float nominalDistanceSquared;

    private float measureClock = 0;
    private float[] subMeasureTiming = new float[]{ 1, 1.25f, 1.75f, 2 };

    /* METHODS */

    protected override void OnStart() {

		switch(LevelManager.gameDifficulty) {
			case LevelManager.Difficulty.Easy: 		numBulletsInSpread /= 3; 		break;
			case LevelManager.Difficulty.Medium: 	numBulletsInSpread *= 2; numBulletsInSpread /= 3; break;
		}

        polarity = true;
        SetFrequency(4);

        // Squared once here so UpdateMovement can compare against sqrMagnitude without taking a
        // square root.
        nominalDistanceSquared = nominalDistance * nominalDistance;
    }

    public override void CustomFixedUpdate() {

    	float lastTime = measureClock;

		measureClock += Time.fixedDeltaTime * 2;
        
        UpdateMovement();

        foreach(float subMeasure in subMeasureTiming) {
			if(measureClock > subMeasure && lastTime <= subMeasure) {
				Fire();
			}
		}
	}

    /* MOVEMENT */

    private void UpdateMovement() {

    	if(Player.singleton == null) {
			return;
		}

    	Vector3 diff = Player.singleton.position - myTrans.position;
		var force = new Vector2(diff.x, diff.y).normalized * thrust;
		myRB.rotation = Mathf.Atan2(-diff.x, diff.y) * Mathf.Rad2Deg;

		if(diff.sqrMagnitude > nominalDistanceSquared) {
		    myRB.AddForce(force);	
		} else {
		    myRB.AddForce(-force);	
		}
    }

	/* FIRING */

	protected override void Fire() {

		// With spreadAngle 60 and four bullets the step is 20: one polarity fires at -30, -10, 10
		// and 30 around the facing, the other shifts by half a step and drops one bullet, firing
		// at -20, 0 and 20.
		float angleDelta = spreadAngle / (numBulletsInSpread - 1);

		float angle = myRB.rotation - spreadAngle / 2;
		if(!polarity) {
			angle += angleDelta / 2;
		}

		int fireCount = polarity ? numBulletsInSpread : numBulletsInSpread - 1;
		for(int i = 0; i < fireCount; i++) {
			SpawnBullet(angle + i * angleDelta, 1.3f, angle + i * angleDelta, 2.4f);	
		}

        polarity = !polarity;

		this.myAudio.clip = AudioResourceManager.iBaritone.GetNoteClip(frequency);
		myAudio.Play();
	}

	/* TIMING */

    public override void OnPulse() {

    	// Range(-1, 2) yields -1, 0 or 1; a result of -1 bounces to 1 and a result of 9 bounces to
    	// 7.
    	int freq = frequency + UnityEngine.Random.Range(-1, 2);
    	if(freq < 0) {
    		freq = 1;
    	}
    	if(freq > 8) {
    		freq = 7;
    	}

    	SetFrequency(freq);
    }

    public override void OnBar() {
		measureClock = 0;
	}
}
