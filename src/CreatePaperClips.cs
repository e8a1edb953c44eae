/*
 * Configures the paper clip spawner by handing its prefab, roll odds and cooldown to the inherited
 * CreateObjects fields.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreatePaperClips : CreateObjects
{

    public GameObject paperClipPrefab;

    public int defaultPaperClipGenerationOdds = 550;

    public float defaultNoSpawningTimer = 1f;

    /// <summary>
    /// These are assigned before base.Start() so that the base setup sees the paper clip values.
    /// </summary>
    public override void Start()
    {
        objectPrefab = paperClipPrefab;
        objectSpritePrefab = paperClipPrefab;
        objectGenerationOdds = defaultPaperClipGenerationOdds;
        defaultObjectGenerationOdds = defaultPaperClipGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }
}
