/*
 * Enemy that steers toward the player and fires single shots on a fixed cooldown with random
 * scatter, flipping polarity after each burst. It picks a new frequency from 4 to 8 and plays it
 * on the treble instrument at start, on each pulse and a quarter second after each pulse.
 */
using UnityEngine;
using System;

public class EnemyGuitar : Enemy {

	public float scatterAngle;
    public float cooldown;
    public float thrust;
	public int maxBurst;

	private float pulseTimer;

	private float cdTimer;
	private int burstCount;

	protected override void OnStart() {

		switch(LevelManager.gameDifficulty) {
			case LevelManager.Difficulty.Easy: 		cooldown *= 3; 		break;
			case LevelManager.Difficulty.Medium: 	cooldown *= 2; 		break;
		}

        polarity 	= true;

		cdTimer		= 0;
		pulseTimer 	= 0;
		burstCount 	= 0;

		ChangeTone();
	}

    public override void CustomFixedUpdate() {

		UpdateMovement();
        UpdatePulse();

    	cdTimer += Time.fixedDeltaTime;
		if(cdTimer > cooldown) {
			// Subtracting rather than zeroing keeps the leftover time, so the firing rate does not
			// drift with the physics step size.
			cdTimer -= cooldown;
			Fire();
		}
	}

	private void UpdatePulse() {

		float lastTime = pulseTimer;

		pulseTimer += Time.fixedDeltaTime * 2;
		if(lastTime <= 0.5f && pulseTimer > 0.5f) {
			ChangeTone();
		}
	}

	private void ChangeTone() {

		SetFrequency(UnityEngine.Random.Range(4, 9));

		myAudio.clip = AudioResourceManager.iTreble.GetNoteClip(frequency);
		myAudio.Play();
	}

	private void UpdateMovement() {

		if(Player.singleton == null) {
			return;
		}

		Vector3 diff = Player.singleton.position - myTrans.position;
		var force = new Vector2(diff.x, diff.y).normalized * thrust;
		// Atan2(-x, y) puts 0 degrees at straight up, the same convention bullets use, so shots
		// fired along myRB.rotation head toward the player.
		myRB.rotation = Mathf.Atan2(-diff.x, diff.y) * Mathf.Rad2Deg;

		myRB.AddForce(force);	
	}

	protected override void Fire() {

		float spawnAngle = myRB.rotation + scatterAngle * UnityEngine.Random.Range(-1f, 1f);
		SpawnBullet(spawnAngle, 0.7f, spawnAngle, 2.4f);

		burstCount++;
		if(burstCount >= maxBurst) {
			burstCount = 0;
			polarity = !polarity;
		}
	}

    public override void OnPulse() {

		pulseTimer = 0;

		ChangeTone();
	}

}
