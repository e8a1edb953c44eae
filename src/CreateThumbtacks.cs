/*
 * Configures the thumbtack spawner by loading its prefab, roll odds and one-second cooldown into
 * the inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Level object created for a level.
/// </summary>
public class CreateThumbtacks : CreateObjects
{

    public GameObject thumbtackPrefab;

    public int defaultThumbtackGenerationOdds = 450;

    public float defaultNoSpawningTimer = 1f;

    /// <summary>
    /// These are assigned before base.Start() so that the base setup sees thumbtack values.
    /// </summary>
    public override void Start()
    {
        objectPrefab = thumbtackPrefab;
        objectSpritePrefab = thumbtackPrefab;
        objectGenerationOdds = defaultThumbtackGenerationOdds;
        defaultObjectGenerationOdds = defaultThumbtackGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }
}
