/*
 * Configures a marble spawner by loading the marble prefab, its spawn odds and its cooldown into
 * the inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateMarbles : CreateObjects
{

    public GameObject marblePrefab;

    public int defaultMarbleGenerationOdds = 700;

    public float defaultNoSpawningTimer = 1f;

    private string spawnSide;

    /// <summary>
    /// The values are assigned before base.Start() so that the base setup starts from them.
    /// </summary>
    public override void Start()
    {
        objectPrefab = marblePrefab;
        objectSpritePrefab = marblePrefab;
        objectGenerationOdds = defaultMarbleGenerationOdds;
        defaultObjectGenerationOdds = defaultMarbleGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }
}
