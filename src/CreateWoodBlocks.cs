/*
 * Configures the wood block spawner. Unlike most siblings, it gives the inherited fields a
 * separate sprite prefab alongside the spawned prefab, together with the odds and cooldown.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateWoodBlocks : CreateObjects
{

    public GameObject woodBlockPrefab;

    public GameObject woodBlockSpritePrefab;

    public int defaultWoodBlockGenerationOdds = 100;

    public float defaultNoSpawningTimer = 0.35f;

    /// <summary>
    /// objectSpritePrefab takes woodBlockSpritePrefab instead of the spawned prefab, and everything
    /// is set before base.Start().
    /// </summary>
    public override void Start()
    {
        objectPrefab = woodBlockPrefab;
        objectSpritePrefab = woodBlockSpritePrefab;
        objectGenerationOdds = defaultWoodBlockGenerationOdds;
        defaultObjectGenerationOdds = defaultWoodBlockGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }


}
