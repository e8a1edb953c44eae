/*
 * Spawns cars at a random x on the top start line, using the shared odds-and-timer scheme and only
 * while _spawningEnabled is set. While GameManager.EnemiesBeingBlownUp is true, a successful roll
 * leaves an explosion mark instead of a car. Odds and pause still reset after that roll.
 */
using UnityEngine;

public class CreateCars : CreateObjects {
    // GameObject's
    public GameObject carPrefab;

    public int defaultCarGenerationOdds = 800;
    public float defaultNoSpawningTimer = 2f;

    public override void Start() {
        objectPrefab = carPrefab;
        objectSpritePrefab = carPrefab;
        objectGenerationOdds = defaultCarGenerationOdds;
        defaultObjectGenerationOdds = defaultCarGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }

    public override void FixedUpdate() {
        if (_spawningEnabled) {
            if (objectNoSpawningTimer <= 0) {
                // A roll succeeds with a chance of 1 in (odds - 1), since the upper bound is
                // excluded. The odds drop by one for each failed FixedUpdate, so from 800 a spawn
                // is certain after at most 798 misses.
                if (Random.Range(1, objectGenerationOdds) == 1) {
                    if (_gameManager.EnemiesBeingBlownUp) {
                        GameObject carExplosionMark = (GameObject)Instantiate(_gameManager.explosionMarkPrefab, new Vector3(Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
                        // The mark is turned for landscape only if rotateObjectForHorizontal is
                        // set, while a real car below is turned whenever the layout is horizontal.
                        if (!_gameManager.verticalOrientation && rotateObjectForHorizontal) {
                            carExplosionMark.transform.Rotate(0, 0, 90);
                        }
                    } else {
                        GameObject car = (GameObject)Instantiate(objectPrefab, new Vector3(Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
                        if (!_gameManager.verticalOrientation) {
                            car.transform.Rotate(0, 0, 90);
                        }

                        Car CarScript = car.GetComponent<Car>();
						// Cars whose direction is -1 are mirrored. The scale is replaced outright
						// with (-1, 1, 1), so the prefab's own scale is dropped.
						if (CarScript.direction == -1) {
                            car.transform.localScale = new Vector3(-1f, 1f, 1f);
						}

                        if (soundEffectTitle != null) {
                            _gameManager.GetComponent<SoundManager>().PlaySound(soundEffectTitle);
                        }
                    }
                    // Division by EnergyBoostMultiplier or PoisonMultiplier happens in float and
                    // is truncated once at the end. For example, 800 / 3 = 266.7 becomes 266.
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
