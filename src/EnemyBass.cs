/*
 * Enemy that fires full rings of bullets at four moments after each bar starts, flipping polarity
 * every ring and playing the bass instrument, and that picks a new frequency from 0 to 3 on each
 * bar.
 */
using UnityEngine;

public class EnemyBass : Enemy {

	public int numBulletsInSpread;  

	private float measureClock = 0;
	private float[] subMeasureTiming = new float[]{ 0, 0.5f, 1.5f, 2.5f };

	/* METHODS */

	protected override void OnStart() {

		switch(LevelManager.gameDifficulty) {
			case LevelManager.Difficulty.Easy: 		numBulletsInSpread /= 3; 		break;
			case LevelManager.Difficulty.Medium: 	numBulletsInSpread *= 2; numBulletsInSpread /= 3; break;
		}

		polarity = true;
		SetFrequency(0);

	}

    public override void CustomFixedUpdate() {

        float lastTime = measureClock;

		// The clock grows by 2 per second, so thresholds 0, 0.5, 1.5 and 2.5 fall 0, 0.25, 0.75
		// and 1.25 seconds after OnBar resets it; the 0 threshold fires on the first step.
		measureClock += Time.fixedDeltaTime * 2;
		foreach(float subMeasure in subMeasureTiming) {
			if(measureClock > subMeasure && lastTime <= subMeasure) {
				Fire();
			}
		}
	}

	/* FIRING */

	protected override void Fire() {

		float angleDelta = 360f / numBulletsInSpread;
		for(int i = 0; i < numBulletsInSpread; i++) {
			SpawnBullet(i * angleDelta, 1.5f, i * angleDelta, 1.8f);	
		}

		polarity = !polarity;

		this.myAudio.clip = AudioResourceManager.iBass.GetNoteClip(frequency);
		myAudio.Play();
	}



	/* TIMING */

	public override void OnBar() {
		measureClock = 0;

		int freq = Random.Range(-1, 4);
		if(freq < 0) {
			freq = 0;
		}

		SetFrequency(freq);
	}

}
