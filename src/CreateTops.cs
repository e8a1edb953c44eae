/*
 * Configures the spinning top spawner with its prefab, roll odds and cooldown, all placed in the
 * inherited CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateTops : CreateObjects
{

    public GameObject topPrefab;

    public int defaultTopGenerationOdds = 591;

    public float defaultNoSpawningTimer = 0.909f;

    /// <summary>
    /// The values are set before base.Start() runs.
    /// </summary>
    public override void Start()
    {
        objectPrefab = topPrefab;
        objectSpritePrefab = topPrefab;
        objectGenerationOdds = defaultTopGenerationOdds;
        defaultObjectGenerationOdds = defaultTopGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }
}
