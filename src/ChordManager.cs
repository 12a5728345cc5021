/*
 * Holds a table of named chords, picks the current one from the level's phrase, measure and beat,
 * and turns a chord position into an index into an instrument's clip array. ChordManager.OnPulse
 * refreshes the static currentChord, and Instrument.GetNoteClip reads it through Chord.GetNote, so
 * every instrument plays from the same chord until the next pulse.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Chord {

	public string name;

	/// <summary>
	/// Four scale-step offsets; GetNote indexes them only with positions 0 to 3.
	/// </summary>
	public int[] notes;
	/// <summary>
	/// Positions 0 to 11 cover three octaves of four notes, each octave adding 7 steps: position 5
	/// gives notes[1] + 7, position 9 gives notes[1] + 14, and any position of 12 or more falls
	/// back to notes[0].
	/// </summary>
	public static int GetNote(Chord chord, int chordPos) {

		int octave 		= chordPos / 4;
		chordPos 		%= 4;

		switch(octave) {

			case 0: 	return chord.notes[chordPos];
			case 1: 	return chord.notes[chordPos] + 7;
			case 2: 	return chord.notes[chordPos] + 14;
			default:	return chord.notes[0];
		}
	}
}

public class ChordManager : MonoBehaviour {

	public Chord[] chordDB;

	public static Chord currentChord { get; private set; }
	private static Dictionary<string, Chord> chordRef;
		
	void Awake() {

		currentChord 	= chordDB[0];

		// Chords are looked up by name, so a duplicate name in chordDB makes Add throw, and every
		// name used in GetChord must exist in chordDB.
		chordRef = new Dictionary<string, Chord>();
		foreach(Chord chord in chordDB) {
			chordRef.Add(chord.name, chord);
		}
	}

	public static void OnPulse() {
		currentChord = GetChord();
	}

	private static Chord GetChord() {

		int beat 		= LevelManager.beat;
		int phrase 		= LevelManager.phrase;
		int measure 	= LevelManager.measure;

		// Any phrase, measure or beat without a matching case drops out of the switch to the FADC
		// default at the end.
		switch(phrase) {

			// FMaj | FMaj | Am | Em
			case 0: case 1: case 2: case 3:
			case 8: case 9: case 10: case 11:
			case 20: case 21: case 22: case 23:
				switch(measure) {
					case 0: case 1:	return chordRef["FADC"];
					case 2:	return chordRef["ACEG"];
					case 3:	return chordRef["EGBD"];
				}
				break;

			// Dm | Em | FMaj | G
			case 4: case 5: case 6:
			case 12: case 13: case 14:
			case 24: case 25: case 26:
				switch(measure) {
					case 0:	return chordRef["DFAC"];
					case 1:	return chordRef["EGBD"];
					case 2:	return chordRef["FADC"];
					case 3:	return chordRef["GBDE"];
				}
				break;

			// F | G | Am | Am
			case 7: case 15: case 27:
				switch(measure) {
					case 0:	return chordRef["FADC"];
					case 1:	return chordRef["GBDE"];
					case 2:	case 3:	return chordRef["ACEG"];
				}
				break;

			// F | C | F | CeG -> CeG -> Dm -> Em
			case 16: case 18:
				switch(measure) {
					case 0:	return chordRef["FADC"];
					case 1: return chordRef["CEGB"];
					case 2: return chordRef["FADC"];
					case 3: switch(beat) {
							case 0: case 1: return chordRef["CEGB"];
							case 2: return chordRef["DFAC"];
							case 3: return chordRef["EGBD"];
					}
					break;

			}
			break;

			// F | C | F | CeG -> CeG -> CeG -> Em
			case 17: case 19:
				switch(measure) {
					case 0:	return chordRef["FADC"];
					case 1: return chordRef["CEGB"];
					case 2: return chordRef["FADC"];
					case 3: switch(beat) {
							case 0: case 1: case 2: return chordRef["CEGB"];
							case 3: return chordRef["EGBD"];
					}
					break;

			}
			break;
		}

		// default
		return chordRef["FADC"];
	}

}

[System.Serializable]
public class Instrument : MonoBehaviour {

	public AudioClip[] clips;

	public AudioClip GetNoteClip(int frequency) {

		int noteNum = Chord.GetNote(ChordManager.currentChord, frequency);

		if(noteNum >= clips.Length) {
			return null;
		}

		return clips[noteNum];
	}

}
