/*
 * Fills in the inherited CreateObjects settings for dust bunnies before base.Start() runs. One
 * prefab serves as both object and sprite prefab, and the current and default odds (500) and the
 * no-spawning timer (0.5 seconds) start out equal.
 */
using UnityEngine;

public class CreateDustBunnies : CreateObjects {
    // GameObject's
    public GameObject dustBunnyPrefab;

    public int defaultDustBunnyGenerationOdds = 500;
    public float defaultNoSpawningTimer = 0.5f;

    public override void Start() {
        objectPrefab = dustBunnyPrefab;
        objectSpritePrefab = dustBunnyPrefab;
        objectGenerationOdds = defaultDustBunnyGenerationOdds;
        defaultObjectGenerationOdds = defaultDustBunnyGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
