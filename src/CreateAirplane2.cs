/*
 * Spawns one airplane background object at a random time between 90 and 110 seconds of
 * GameManager.TotalTime.
 */
using UnityEngine;

public class CreateAirplane2 : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject airplane2Prefab;

    public override void Start() {
        minObjectCreationTime = 90f;
        maxObjectCreationTime = 110f;
        objectPrefab = airplane2Prefab;
        base.Start();
    }
}
