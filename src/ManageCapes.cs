/*
 * Upgrades the termite's cape through four point tiers set per scene. HitObject calls CheckCapes
 * after each contact; every tier whose threshold the score has reached and that is not yet gained
 * recolors the White Cape sprite, triggers an enemy-clearing milestone in that color and shows a
 * two-second animation. Tiers are checked from lowest to highest in one call, so a jump across
 * several thresholds runs each crossed tier in turn and the highest one's color stays. CheckCapes
 * relies on Start having set the thresholds and the references.
 */
using UnityEngine;

public class ManageCapes : MonoBehaviour {

    private Termite _termite;
    public GameObject silverCapeAnimationPrefab;
    public GameObject goldCapeAnimationPrefab;
    public GameObject crimsonCapeAnimationPrefab;
    public GameObject purpleCapeAnimationPrefab;
    /// <summary>
    /// Point totals for the four tiers, filled in by setCapePointThresholds when the component
    /// starts.
    /// </summary>
    public int capePointThreshold1 { get; private set; }
    public int capePointThreshold2 { get; private set; }
    public int capePointThreshold3 { get; private set; }
    public int capePointThreshold4 { get; private set; }
    /// <summary>
    /// Set once a tier is awarded, so each tier fires at most once until Reset clears the flags.
    /// </summary>
    public bool gainedCape1 { get; private set; }
    public bool gainedCape2 { get; private set; }
    public bool gainedCape3 { get; private set; }
    public bool gainedCape4 { get; private set; }
    private SpriteRenderer whiteCapeSpriteRenderer;
    private BlowUpEnemies blowUpEnemiesScript;

    // Use this for initialization
    void Start()
    {

        _termite = GetComponent<Termite>();
        whiteCapeSpriteRenderer = GameObject.Find("White Cape").GetComponent<SpriteRenderer>();
        blowUpEnemiesScript = GameObject.Find("GameManager").GetComponent<BlowUpEnemies>();
        setCapePointThresholds();
        Reset();

    }

    /// <summary>
    /// Clears all tier flags; Start calls it after setting the thresholds, and Unity also calls a
    /// method named Reset in the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        gainedCape1 = false;
        gainedCape2 = false;
        gainedCape3 = false;
        gainedCape4 = false;
    }

    public void CheckCapes()
    {

        // On level1, a total that goes from 14000 to 37000 in one contact passes 15000 and 36000,
        // so silver and then gold both fire and the cape ends gold.
        if (_termite.TotalPoints >= capePointThreshold1 && gainedCape1 == false)
        {
            gainedCape1 = true;
            float red = (182f / 255);
            float green = (182f / 255);
            float blue = (182f / 255);
            Color silverColor = new Color(red, green, blue);
            whiteCapeSpriteRenderer.color = silverColor;
            blowUpEnemiesScript.BlowUpEnemiesMilestone(silverColor);
            GameObject newObject = (GameObject)Instantiate(silverCapeAnimationPrefab);
            Destroy(newObject, 2f);
        }

        if (_termite.TotalPoints >= capePointThreshold2 && gainedCape2 == false)
        {
            gainedCape1 = true;
            gainedCape2 = true;
            float red = (201f / 255);
            float green = (167f / 255);
            float blue = (32f / 255);
            Color gold = new Color(red, green, blue);
            whiteCapeSpriteRenderer.color = gold;
            blowUpEnemiesScript.BlowUpEnemiesMilestone(gold);
            GameObject newObject = (GameObject)Instantiate(goldCapeAnimationPrefab);
            Destroy(newObject, 2f);
        }

        if (_termite.TotalPoints >= capePointThreshold3 && gainedCape3 == false)
        {
            gainedCape1 = true;
            gainedCape2 = true;
            gainedCape3 = true;

            float red = (183f / 255);
            float green = (29f / 255);
            float blue = (29f / 255);
            Color crimson = new Color(red, green, blue);
            whiteCapeSpriteRenderer.color = crimson;
            blowUpEnemiesScript.BlowUpEnemiesMilestone(crimson);
            GameObject newObject = (GameObject)Instantiate(crimsonCapeAnimationPrefab);
            Destroy(newObject, 2f);
        }

        if (_termite.TotalPoints >= capePointThreshold4 && gainedCape4 == false)
        {
            gainedCape1 = true;
            gainedCape2 = true;
            gainedCape3 = true;
            gainedCape4 = true;

            float red = (199f / 255);
            float green = (156f / 255);
            float blue = (241f / 255);
            Color purple = new Color(red, green, blue);
            whiteCapeSpriteRenderer.color = purple;
            blowUpEnemiesScript.BlowUpEnemiesMilestone(purple);
            GameObject newObject = (GameObject)Instantiate(purpleCapeAnimationPrefab);
            Destroy(newObject, 2f);
            
        }

    }

	private void setCapePointThresholds () {
        // level2 and level3 share values; level5 and any unrecognized scene name fall through to
        // the default set.
        switch (Application.loadedLevelName)
        {
            case "level1":
                capePointThreshold1 = 15000;   
                capePointThreshold2 = 36000;
                capePointThreshold3 = 58000;
                capePointThreshold4 = 80000;
                break;
            case "level2":
                capePointThreshold1 = 10000;
                capePointThreshold2 = 30000;
                capePointThreshold3 = 50000;
                capePointThreshold4 = 70000;
                break;
            case "level3":
                capePointThreshold1 = 10000;
                capePointThreshold2 = 30000;
                capePointThreshold3 = 50000;
                capePointThreshold4 = 70000;
                break;
            case "level4":
                capePointThreshold1 = 20000;
                capePointThreshold2 = 46000;
                capePointThreshold3 = 73000;
                capePointThreshold4 = 100000;
                break;
            case "level5":
            default:
                capePointThreshold1 = 10000;
                capePointThreshold2 = 26000;
                capePointThreshold3 = 43000;
                capePointThreshold4 = 60000;
                break;

        }

    }

}
