/*
 * Fills in the inherited CreateObjects settings for screws before base.Start() runs. The screw
 * prefab serves as both object and sprite prefab, and the current and default odds (800) and the
 * no-spawning timer (0.5 seconds) start out equal.
 */
using UnityEngine;

public class CreateScrews : CreateObjects {
    // GameObject's
    public GameObject screwPrefab;

    // Variables
    public int defaultScrewGenerationOdds = 800;
    public float defaultNoSpawningTimer = 0.5f;

    public override void Start() {
        objectPrefab = screwPrefab;
        objectSpritePrefab = screwPrefab;
        objectGenerationOdds = defaultScrewGenerationOdds;
        defaultObjectGenerationOdds = defaultScrewGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
