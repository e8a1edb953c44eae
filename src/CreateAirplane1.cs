/*
 * Spawns one airplane background object at a random time between 50 and 80 seconds of
 * GameManager.TotalTime.
 */
using UnityEngine;

public class CreateAirplane1 : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject airplane1Prefab;

    public override void Start() {
        minObjectCreationTime = 50f;
        maxObjectCreationTime = 80f;
        objectPrefab = airplane1Prefab;
        base.Start();
    }
}
