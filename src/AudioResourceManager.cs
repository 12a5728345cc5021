/*
 * Exposes four Instrument references assigned on one scene object through static properties; the
 * static singleton is set in Awake, so the getters work only once that object has awoken.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioResourceManager : MonoBehaviour {

	public Instrument playerInst;		public static Instrument iPlayer    { get { return singleton.playerInst;	} }
	public Instrument trebleInst;		public static Instrument iTreble 	{ get { return singleton.trebleInst;	} }
	public Instrument baritoneInst;		public static Instrument iBaritone 	{ get { return singleton.baritoneInst;	} }
	public Instrument bassInst;			public static Instrument iBass 		{ get { return singleton.bassInst;		} }

	private static AudioResourceManager singleton;
	void Awake() {
		singleton = this;
	}
}
