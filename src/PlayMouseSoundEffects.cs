using UnityEngine;
using System.Collections;

public class PlayMouseSoundEffects : PlaySoundEffects
{
	// used to set the values where sound effects are in the scene
	public override void Start()
	{
		// the name of the sound effects that this script requires
		soundEffectTitles = new ArrayList();
		soundEffectTitles.Add("mouse");

		// there is no need to set a delay timer, as 
		// this script will play sound when needed
		minDefaultDelayTimer = 500 / 1000f;
		maxDefaultDelayTimer = 500 / 1000f;

		// NOTE: keep as normal, since it is quite a low sound, and needs to be heard
		volumeLevel = 1;

		// there is a small delay at the start so the sound does not clash with other sound effects
		startDelayTimer = 50/1000f;
		
		base.Start ();
	}
}
