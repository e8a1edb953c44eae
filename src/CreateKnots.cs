/*
 * Fills in the inherited CreateObjects settings for knots before base.Start() runs, with a
 * separate sprite prefab. The current and default odds (400) and the no-spawning timer (0.5
 * seconds) start out equal.
 */
using UnityEngine;

public class CreateKnots : CreateObjects {
    // GameObject's
    public GameObject knotPrefab;
    public GameObject knotSpritePrefab;

    public int defaultKnotGenerationOdds = 400;
    public float defaultNoSpawningTimer = 0.5f;

    public override void Start() {
        objectPrefab = knotPrefab;
        objectSpritePrefab = knotSpritePrefab;
        objectGenerationOdds = defaultKnotGenerationOdds;
        defaultObjectGenerationOdds = defaultKnotGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
