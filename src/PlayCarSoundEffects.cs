/*
 * Configures the base sound player for a car: the single car sound at full volume, minimum and
 * maximum delay both 1000, and start delay 0, before the base start runs.
 */
using UnityEngine;
using System.Collections;

public class PlayCarSoundEffects : PlaySoundEffects
{
    public override void Start()
    {
        soundEffectTitles = new System.Collections.ArrayList();
        soundEffectTitles.Add("car");
        minDefaultDelayTimer = 1000.0f;
        maxDefaultDelayTimer = 1000.0f;
        volumeLevel = 1.0f;
        startDelayTimer = 0.0f;
        base.Start();
    }
}
