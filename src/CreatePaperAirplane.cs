/*
 * Spawns one paper airplane between 5 and 10 seconds. It is tilted by -10 degrees when it enters
 * from the left and by +10 degrees when it enters from the right.
 */
using UnityEngine;

public class CreatePaperAirplane : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject paperAirplanePrefab;

    public override void Start() {
        minObjectCreationTime = 5f;
        maxObjectCreationTime = 10f;
        objectRotation = -10f;
        objectPrefab = paperAirplanePrefab;
        base.Start();
    }
}
