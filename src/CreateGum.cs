/*
 * Fills in the inherited CreateObjects settings for gum before base.Start() runs. The gum prefab
 * serves as both object and sprite prefab, and the current and default odds (550) and the
 * no-spawning timer (1 second) start out equal.
 */
using UnityEngine;

public class CreateGum : CreateObjects {
    // GameObject's
    public GameObject gumPrefab;

    public int defaultGumGenerationOdds = 550;
    public float defaultNoSpawningTimer = 1f;

    public override void Start() {
        objectPrefab = gumPrefab;
        objectSpritePrefab = gumPrefab;
        objectGenerationOdds = defaultGumGenerationOdds;
        defaultObjectGenerationOdds = defaultGumGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }
}
