/*
 * Spawns mice at a random x on the top or bottom start line, turned 90 degrees, using the shared
 * odds-and-timer scheme while _spawningEnabled is set. The side comes from the Mouse component of
 * each new instance, so the mouse has to be created before the spawner knows where it goes. During
 * a bomb pause the new instance is destroyed again, and only mice set to spawn from the top leave
 * an explosion mark.
 */
using UnityEngine;

public class CreateMice : CreateObjects {
    // GameObject's
    public GameObject mousePrefab;

    private string spawnSide;

    public int defaultMouseGenerationOdds = 2500;
    public float defaultNoSpawningTimer = 2f;

    public override void Start() {
        objectPrefab = mousePrefab;
        objectSpritePrefab = mousePrefab;
        objectGenerationOdds = defaultMouseGenerationOdds;
        defaultObjectGenerationOdds = defaultMouseGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }

    public override void FixedUpdate() {
        if (_spawningEnabled) {
            if (objectNoSpawningTimer <= 0) {
                // The chance for each FixedUpdate is 1 in (odds - 1), and the odds fall by one
                // after each miss. From 2500, a spawn is certain after 2498 misses.
                if (Random.Range(1, objectGenerationOdds) == 1) {
                    float xPosition = Random.Range(_xMin, _xMax);

                    GameObject mouse = (GameObject)Instantiate(objectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                    Mouse mouseScript = mouse.GetComponent<Mouse>();

                    // The mark uses its own random x rather than xPosition. A mouse whose
                    // spawnSide is not "up" is removed without leaving any mark.
                    if (_gameManager.EnemiesBeingBlownUp) {
                        if (mouseScript.spawnSide == "up") {
                            GameObject mouseExplosionMark = (GameObject)Instantiate(_gameManager.explosionMarkPrefab, new Vector3(Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
                            if (!_gameManager.verticalOrientation && rotateObjectForHorizontal) {
                                mouseExplosionMark.transform.Rotate(0, 0, 90);
                            }
                        }

                        Destroy(mouse);
                    } else {
                        // Both sides get the same 90-degree turn. Mice from the top are also
                        // mirrored by setting their scale to (-1, 1, 1).
                        if (mouseScript.spawnSide == "down") {
                            mouse.transform.Rotate(0, 0, 90);
                            mouse.transform.position = new Vector3(xPosition, _yLowStartPosition, 0);
                        } else {
                            mouse.transform.localScale = new Vector3(-1, 1, 1);
                            mouse.transform.Rotate(0, 0, 90);
                            mouse.transform.position = new Vector3(xPosition, _yHighStartPosition, 0);
                        }

                        if (soundEffectTitle != null) {
                            _soundManager.PlaySound(soundEffectTitle);
                        }
                    }

                    // Odds and pause reset after every successful roll, including rolls that only
                    // produced a mark, and are then divided by the boost or poison multiplier.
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
                } else {
                    objectGenerationOdds--;
                }
            } else {
                objectNoSpawningTimer -= Time.fixedDeltaTime;
            }
        }
    }
}
