/*
 * Fills in the inherited CreateObjects settings for erasers before base.Start() runs. The eraser
 * prefab serves as both object and sprite prefab, and the current and default odds (700) and the
 * no-spawning timer (2 seconds) start out equal.
 */
using UnityEngine;

public class CreateErasers : CreateObjects {
    // GameObject's
    public GameObject eraserPrefab;

    public int defaultEraserGenerationOdds = 700;
    public float defaultNoSpawningTimer = 2f;

    public override void Start() {
        objectPrefab = eraserPrefab;
        objectSpritePrefab = eraserPrefab;
        objectGenerationOdds = defaultEraserGenerationOdds;
        defaultObjectGenerationOdds = defaultEraserGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
