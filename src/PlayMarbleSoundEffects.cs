using UnityEngine;
using System.Collections;

public class PlayMarbleSoundEffects : PlaySoundEffects
{
	// used to set the values where sound effects are in the scene
	public override void Start()
	{
		// the name of the sound effects that this script requires
		soundEffectTitles = new ArrayList();
		soundEffectTitles.Add("marble");

		// there is no need to set a delay timer, as 
		// this script will play sound when needed
		minDefaultDelayTimer = 1205 / 1000f;
		maxDefaultDelayTimer = 1205 / 1000f;

		// NOTE: not as loud as normal-servings as it is a bit disturbing to users
		//		also not too quite, as marbles need to be headed!
		volumeLevel = 0.6f;

		// there is no delay at the start, as it must play when needed
		startDelayTimer = 0;
		
		base.Start ();
	}
}
