/*
 * Drops sawdust in columns. One randomly placed piece starts a column, then 10 to 19 more follow
 * at the same x, each released once the previous piece has fallen half a sprite below the start
 * line. Odds and the no-spawning timer only run between columns, and they are reset and scaled
 * after a column's last piece. prevSawDustObject links each piece to the next and must still exist
 * while a column is in progress.
 */
using UnityEngine;

public class CreateSawDust : CreateObjects {
    // GameObject's
    public GameObject sawDustPrefab;

    // Variables
    public int defaultSawDustGenerationOdds = 1000;
    public float defaultNoSpawningTimer = 0.5f;

    private float nextSpawningThreshold;
    private int sawDustSpawnAmount;
    private GameObject prevSawDustObject;

    public override void Start() {
        objectPrefab = sawDustPrefab;
        objectSpritePrefab = sawDustPrefab;
        objectGenerationOdds = defaultSawDustGenerationOdds;
        defaultObjectGenerationOdds = defaultSawDustGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();

        Sprite sprite = sawDustPrefab.GetComponent<SpriteRenderer>().sprite;

        // This is half the sprite's extent below the start line. In landscape the pieces are
        // turned 90 degrees, so the sprite's width is what spans world y.
        nextSpawningThreshold = _yHighStartPosition - (_gameManager.verticalOrientation ? sprite.bounds.size.y : sprite.bounds.size.x) * 0.5f;
        
        Reset();
    }

    /// <summary>
    /// Clearing sawDustSpawnAmount drops any column in progress, so FixedUpdate goes back to
    /// waiting for a roll.
    /// </summary>
    public override void Reset() {
        sawDustSpawnAmount = 0;
        base.Reset();
    }

    public override void FixedUpdate() {
        if (_spawningEnabled) {
            if (sawDustSpawnAmount == 0) {
                if (objectNoSpawningTimer <= 0) {
                    if (Random.Range(1, objectGenerationOdds) == 1) {
                        createSawDust(false);

                        // Get the amount of sawdust to spawn
                        sawDustSpawnAmount = Random.Range(10, 20);
                    } else {
                        objectGenerationOdds--;
                    }
                } else {
                    objectNoSpawningTimer -= Time.fixedDeltaTime;
                }
            } else {
                Vector3 position = prevSawDustObject.transform.position;

                if (position.y <= nextSpawningThreshold) {
                    createSawDust(true);

                    // The count is decremented before the test. With 10 follow-up pieces it
                    // reaches 0 on the tenth, which ends the column.
                    if (--sawDustSpawnAmount <= 0) {
                        float currObjectGenerationOdds = defaultObjectGenerationOdds;
                        objectNoSpawningTimer = defaultObjectNoSpawningTimer;
                        // Spawn faster if the EnergyBoost is enabled
                        if (_gameManager.EnergyBoost) {
                            currObjectGenerationOdds = currObjectGenerationOdds / _gameManager.EnergyBoostMultiplier;
                            objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.EnergyBoostMultiplier;
                        } else if (_gameManager.Poisoned) {// Or spawn slower if the Poison is on
                            currObjectGenerationOdds = currObjectGenerationOdds / _gameManager.PoisonMultiplier;
                            objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.PoisonMultiplier;
                        }
                        objectGenerationOdds = (int)currObjectGenerationOdds;
                    }
                }
            }
        }
    }

    /// <summary>
    /// With usePrevPosition set, the new piece keeps the column's x; otherwise a fresh random x is
    /// chosen. Each new piece becomes the one the next follow-up waits on.
    /// </summary>
    private void createSawDust(bool usePrevPosition) {
        GameObject sawDust;
        if (usePrevPosition) {
            sawDust = (GameObject)Instantiate(objectPrefab, new Vector3(prevSawDustObject.transform.position.x, _yHighStartPosition, 0), Quaternion.identity);
        } else {
            sawDust = (GameObject)Instantiate(objectPrefab, new Vector3(Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
        }

        if (!_gameManager.verticalOrientation) {
            sawDust.transform.Rotate(0, 0, 90);
        } else {
            sawDust.transform.rotation = Quaternion.identity;
        }

        prevSawDustObject = sawDust;
    }
}
