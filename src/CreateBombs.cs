/*
 * Fills in the inherited CreateObjects settings for bombs before base.Start() runs. The bomb
 * prefab serves as both object and sprite prefab, and the current and default odds (2000) and the
 * no-spawning timer (4 seconds) start out equal.
 */
using UnityEngine;

public class CreateBombs : CreateObjects {
    // GameObject's
    public GameObject bombPrefab;

    public int defaultBombGenerationOdds = 2000;
    public float defaultNoSpawningTimer = 4f;

    public override void Start() {
        objectPrefab = bombPrefab;
        objectSpritePrefab = bombPrefab;
        objectGenerationOdds = defaultBombGenerationOdds;
        defaultObjectGenerationOdds = defaultBombGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
