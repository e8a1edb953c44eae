/*
 * Configures a spider spawner by placing the spider prefab, roll odds and a half-second cooldown
 * into the inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateSpiders : CreateObjects
{

    public GameObject spiderPrefab;

    public int defaultSpiderGenerationOdds = 500;

    public float defaultNoSpawningTimer = 0.5f;

    /// <summary>
    /// The assignments precede base.Start() so that the base setup starts with spider values.
    /// </summary>
    public override void Start()
    {
        objectPrefab = spiderPrefab;
        objectSpritePrefab = spiderPrefab;
        objectGenerationOdds = defaultSpiderGenerationOdds;
        defaultObjectGenerationOdds = defaultSpiderGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }


}
