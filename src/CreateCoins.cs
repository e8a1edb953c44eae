/*
 * Fills in the inherited CreateObjects settings for coins before base.Start() runs. The coin
 * prefab serves as both object and sprite prefab, and the current and default odds (2500) and the
 * no-spawning timer (8 seconds) start out equal.
 */
using UnityEngine;

public class CreateCoins : CreateObjects {
    // GameObject's
    public GameObject coinPrefab;

    public int defaultCoinGenerationOdds = 2500;
    public float defaultNoSpawningTimer = 8f;

    public override void Start() {
        objectPrefab = coinPrefab;
        objectSpritePrefab = coinPrefab;
        objectGenerationOdds = defaultCoinGenerationOdds;
        defaultObjectGenerationOdds = defaultCoinGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
