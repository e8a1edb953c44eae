/*
 * Configures the inherited sound-effect player with two wire clips, a random delay range of 0.5 to
 * 2 seconds, a volume and a start delay, then runs the base start.
 */
using UnityEngine;
using System.Collections;

public class PlayWireSoundEffects : PlaySoundEffects {
	
	// Use this for initialization
	public override void Start () {
		
		soundEffectTitles = new System.Collections.ArrayList();
		soundEffectTitles.Add("wire_short");
		soundEffectTitles.Add("wire_long");
		
		minDefaultDelayTimer = 0.50f;
		maxDefaultDelayTimer = 2.00f;
		volumeLevel = 0.7f;
		startDelayTimer = 0.6f;
		
		base.Start ();
	}
}
