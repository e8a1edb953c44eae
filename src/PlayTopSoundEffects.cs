/*
 * Sets up the base sound player with the "top" sound, full volume, both delay bounds at 1 and no
 * start delay.
 */
using UnityEngine;
using System.Collections;

public class PlayTopSoundEffects : PlaySoundEffects {

    public override void Start()
    {
        soundEffectTitles = new ArrayList();
        soundEffectTitles.Add("top");
        minDefaultDelayTimer = 1f;
        maxDefaultDelayTimer = 1f;
        volumeLevel = 1f;
        startDelayTimer = 0f;
        base.Start();
    }
}
