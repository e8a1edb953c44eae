/*
 * Spawns enemy termites at a random x on either the top or the bottom start line, only while
 * _spawningEnabled is set. The number alive is capped by GameManager.MaxEnemyTermiteAmount and
 * tracked in GameManager.EnemyTermiteAmount, which this class only ever increments.
 * BlowUpEnemies.blowUpEnemies sets that count back to 0.
 */
using UnityEngine;

public class CreateEasyEnemyTermites : CreateObjects {
    // GameObject's
    public GameObject easyEnemyTermitePrefab;

    public int defaultEasyEnemyTermiteGenerationOdds = 600;
    public float defaultNoSpawningTimer = 1f;

    public override void Start() {
        objectPrefab = easyEnemyTermitePrefab;
        objectSpritePrefab = easyEnemyTermitePrefab;
        objectGenerationOdds = defaultEasyEnemyTermiteGenerationOdds;
        defaultObjectGenerationOdds = defaultEasyEnemyTermiteGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }

    public override void FixedUpdate() {
        if (_spawningEnabled) {
            if (objectNoSpawningTimer <= 0) {
                // While the cap is reached, neither the odds nor the timer change. The spawner
                // therefore resumes with the same odds once the count drops.
                if (_gameManager.EnemyTermiteAmount < _gameManager.MaxEnemyTermiteAmount) {
                    if (Random.Range(1, objectGenerationOdds) == 1) {
                        float xPosition = Random.Range(_xMin, _xMax);

                        // The termite is created at the origin and moved once its spawnSide is
                        // known. That value is read right after Instantiate, before the new
                        // object's Start has run.
                        GameObject easyEnemyTermite = (GameObject)Instantiate(objectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                        _gameManager.EnemyTermiteAmount ++;

                        EnemyTermite EnemyTermiteScript = easyEnemyTermite.GetComponent<EnemyTermite>();
                        // A spawnSide of "down" places it on the low start line. Any other value
                        // mirrors it and places it on the high one.
                        if (EnemyTermiteScript.spawnSide == "down") {
                            easyEnemyTermite.transform.position = new Vector3(xPosition, _yLowStartPosition, 0);

                        } else {
                            easyEnemyTermite.transform.localScale = new Vector3(-1, 1, 1);
                            easyEnemyTermite.transform.position = new Vector3(xPosition, _yHighStartPosition, 0);
                        }

                        // Odds and pause are reset and scaled only after a spawn. With a
                        // multiplier of 2, the odds of 600 become 300 and the 1-second pause
                        // becomes 0.5 seconds.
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

                        if (soundEffectTitle != null) {
                            _gameManager.GetComponent<SoundManager>().PlaySound(soundEffectTitle);
                        }
                    } else {
                        objectGenerationOdds--;
                    }
                }
            } else {
                objectNoSpawningTimer -= Time.fixedDeltaTime;
            }
        }
    }
}
