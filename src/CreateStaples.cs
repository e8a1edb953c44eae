/*
 * Configures the staple spawner with its prefab, odds and cooldown. Unlike most sibling spawners,
 * it also sets a sound effect title and clears the horizontal rotation flag.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateStaples : CreateObjects
{

    public GameObject staplePrefab;

    public int defaultStapleGenerationOdds = 300;

    public string staplerSoundEffectTitle = "stapler";

    public float defaultNoSpawningTimer = 0.33f;

    /// <summary>
    /// The sound title and rotateObjectForHorizontal are set along with the spawn values before
    /// base.Start() runs.
    /// </summary>
    public override void Start()
    {
        objectPrefab = staplePrefab;
        objectSpritePrefab = staplePrefab;
        objectGenerationOdds = defaultStapleGenerationOdds;
        defaultObjectGenerationOdds = defaultStapleGenerationOdds;
        soundEffectTitle = staplerSoundEffectTitle;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        rotateObjectForHorizontal = false;

        base.Start();
    }

}
