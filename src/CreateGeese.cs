/*
 * Spawns one flock of geese at a random time between 30 and 45 seconds of GameManager.TotalTime.
 */
using UnityEngine;

public class CreateGeese : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject geesePrefab;

    public override void Start() {
        minObjectCreationTime = 30f;
        maxObjectCreationTime = 45f;
        objectPrefab = geesePrefab;
        base.Start();
    }
}
