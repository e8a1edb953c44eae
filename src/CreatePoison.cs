/*
 * Configures the poison spawner by placing the poison prefab, its roll odds and its half-second
 * cooldown into the inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Upgrade created for a level.
/// </summary>
public class CreatePoison : CreateObjects
{

    public GameObject poisonPrefab;

    public int defaultPoisonGenerationOdds = 1200;

    public float defaultNoSpawningTimer = 0.5f;

    /// <summary>
    /// The values are set before base.Start() so that the base setup begins with them.
    /// </summary>
    public override void Start()
    {
        objectPrefab = poisonPrefab;
        objectSpritePrefab = poisonPrefab;
        objectGenerationOdds = defaultPoisonGenerationOdds;
        defaultObjectGenerationOdds = defaultPoisonGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }


}
