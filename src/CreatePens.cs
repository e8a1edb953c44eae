/*
 * Configures a pen spawner with its prefab, roll odds and a six-second default cooldown, all
 * stored in the inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreatePens : CreateObjects
{
    public GameObject penPrefab;

    public int defaultPenGenerationOdds = 1300;

    public float defaultNoSpawningTimer = 6f;

    /// <summary>
    /// These are assigned before base.Start() runs the shared setup.
    /// </summary>
    public override void Start()
    {
        objectPrefab = penPrefab;
        objectSpritePrefab = penPrefab;
        objectGenerationOdds = defaultPenGenerationOdds;
        defaultObjectGenerationOdds = defaultPenGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }
}
