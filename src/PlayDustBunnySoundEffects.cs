/*
 * Configures the base sound player for a dust bunny: the single dust_bunny sound at 0.4 volume,
 * minimum and maximum delay both 0.4, and start delay 0, before the base start runs.
 */
using UnityEngine;
using System.Collections;

public class PlayDustBunnySoundEffects : PlaySoundEffects
{
    public override void Start()
    {
        soundEffectTitles = new System.Collections.ArrayList();
        soundEffectTitles.Add("dust_bunny");
        minDefaultDelayTimer = 0.4f;
        maxDefaultDelayTimer = 0.4f;
        volumeLevel = 0.4f;
        startDelayTimer = 0.0f;
        base.Start();
    }
}
