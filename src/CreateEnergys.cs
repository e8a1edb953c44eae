/*
 * Fills in the inherited CreateObjects settings for energy pickups before base.Start() runs, with
 * a separate sprite prefab. The current and default odds (1500) and the no-spawning timer (0.5
 * seconds) start out equal.
 */
using UnityEngine;

public class CreateEnergys : CreateObjects {
    // GameObject's
    public GameObject energyPrefab;
    public GameObject energySpritePrefab;

    public int defaultEnergyGenerationOdds = 1500;
    public float defaultNoSpawningTimer = 0.5f;

    public override void Start() {
        objectPrefab = energyPrefab;
        objectSpritePrefab = energySpritePrefab;
        objectGenerationOdds = defaultEnergyGenerationOdds;
        defaultObjectGenerationOdds = defaultEnergyGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
