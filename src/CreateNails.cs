/*
 * Fills in the inherited CreateObjects settings for nails before base.Start() runs. The nail
 * prefab serves as both object and sprite prefab, and the current and default odds (583) and the
 * no-spawning timer (0.417 seconds) start out equal.
 */
using UnityEngine;

public class CreateNails : CreateObjects {
    // GameObject's
    public GameObject nailPrefab;


    public int defaultNailGenerationOdds = 583;
    public float defaultNoSpawningTimer = 0.417f;

    public override void Start() {
        objectPrefab = nailPrefab;
        objectSpritePrefab = nailPrefab;
        objectGenerationOdds = defaultNailGenerationOdds;
        defaultObjectGenerationOdds = defaultNailGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
