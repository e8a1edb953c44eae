/*
 * Sets up the base sound player to play the single "spider" clip at full volume at once, then
 * every 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlaySpiderSoundEffects : PlaySoundEffects {

	// Use this for initialization
	public override void Start () {
		soundEffectTitles = new ArrayList ();
		soundEffectTitles.Add("spider");
		
		minDefaultDelayTimer = 0.8f;
		maxDefaultDelayTimer = 0.8f;
		volumeLevel = 1f;
		
		startDelayTimer = 0f;
		
		// Called last because base.Start copies startDelayTimer into the running timer.
		base.Start ();
	}
}
