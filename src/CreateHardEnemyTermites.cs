/*
 * Spawns hard enemy termites on a random x along the low or high start line. Start loads this
 * spawner's prefab, odds and cooldown into the inherited fields before base setup. After that,
 * FixedUpdate counts the cooldown down, checks the shared termite cap on the game manager and
 * rolls the odds once per fixed step. A miss makes the next roll likelier. A hit spawns one
 * termite, raises the shared count and resets the odds and cooldown, scaled down by energy boost
 * or poison.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateHardEnemyTermites : CreateObjects
{

    public GameObject hardEnemyTermitePrefab;

    public int defaultHardEnemyTermiteGenerationOdds = 1400;

    public float defaultNoSpawningTimer = 2f;

    /// <summary>
    /// The inherited fields are set before base.Start() so that they are already in place when the
    /// base setup runs.
    /// </summary>
    public override void Start()
    {
        objectPrefab = hardEnemyTermitePrefab;
        objectSpritePrefab = hardEnemyTermitePrefab;
        objectGenerationOdds = defaultHardEnemyTermiteGenerationOdds;
        defaultObjectGenerationOdds = defaultHardEnemyTermiteGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        base.Start();
    }

    public override void FixedUpdate()
    {
        if (_spawningEnabled)
        {
            if(objectNoSpawningTimer <= 0f)
            {
                // Every termite spawner counts against one shared cap, so nothing rolls while the
                // game manager already holds the maximum.
                if (_gameManager.EnemyTermiteAmount < _gameManager.MaxEnemyTermiteAmount)
                {
                    // Unity's integer Random.Range excludes its upper bound, so with odds of 1400
                    // the chance is 1 in 1399 per fixed step.
                    if (Random.Range(1, objectGenerationOdds) == 1)
                    {
                        float randomX = Random.Range(_xMin, _xMax);
                        GameObject enemyTermite = Instantiate(objectPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                        _gameManager.EnemyTermiteAmount++;
                        EnemyTermite termiteAI = enemyTermite.GetComponent<EnemyTermite>();

                        // The prefab's EnemyTermite component picks the side: "down" places the
                        // termite on the low line, and any other value places it on the high line
                        // with x scale set to -1.
                        if (termiteAI.spawnSide == "down")
                        {
                            enemyTermite.transform.position = new Vector3(randomX, _yLowStartPosition, 0f);
                        }
                        else
                        {
                            enemyTermite.transform.localScale = new Vector3(-1f, 1f, 1f); //Rotate the enemy 180 degrees
                            enemyTermite.transform.position = new Vector3(randomX, _yHighStartPosition, 0f);
                        }
                        
                        float newObjectGenerationOdds = defaultObjectGenerationOdds;
                        objectNoSpawningTimer = defaultObjectNoSpawningTimer;

                        if (_gameManager.EnergyBoost)
                        {
                            // Energy boost takes precedence over poison. With odds of 1400 and a
                            // multiplier of 2, the next odds become 700 and the cooldown halves.
                            newObjectGenerationOdds = newObjectGenerationOdds / _gameManager.EnergyBoostMultiplier;
                            objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.EnergyBoostMultiplier;
                        }
                        else if (_gameManager.Poisoned)
                        {
                            newObjectGenerationOdds = newObjectGenerationOdds / _gameManager.PoisonMultiplier;
                            objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.PoisonMultiplier;
                        }

                        objectGenerationOdds = (int)newObjectGenerationOdds;

                        if (soundEffectTitle != null)
                        {
                            _gameManager.GetComponent<SoundManager>().PlaySound(soundEffectTitle, 1f);
                        }
                    }
                    else
                    {
                        // Each miss lowers the odds by one, so the chance keeps rising until a
                        // spawn resets it. At 2 the range holds only 1, so the spawn is certain.
                        objectGenerationOdds -= 1;
                    }
                }
                
                
            }
            else
            {
                objectNoSpawningTimer -= Time.fixedDeltaTime;
            }
        }
    }

}
