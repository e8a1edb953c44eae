/*
 * Spawns one background termite at a random time between 160 and 180 seconds of
 * GameManager.TotalTime.
 */
using UnityEngine;

public class CreateBackgroundTermite : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject backgroundTermitePrefab;

    public override void Start() {
        minObjectCreationTime = 160f;
        maxObjectCreationTime = 180f;
        objectPrefab = backgroundTermitePrefab;
        base.Start();
    }
}
