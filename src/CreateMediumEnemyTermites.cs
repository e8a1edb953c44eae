/*
 * Spawns medium enemy termites with the same loop as the hard spawner, but with lower default odds
 * and a shorter cooldown. Start copies the inspector defaults into the inherited fields before
 * base setup. FixedUpdate waits out the cooldown, respects the game manager's shared termite cap
 * and rolls the odds each fixed step. A hit places a termite, increments the shared count and
 * resets odds and cooldown, scaled by boost or poison. A miss lowers the odds by one.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateMediumEnemyTermites : CreateObjects
{

    public GameObject mediumEnemyTermitePrefab;

    public int defaultMediumEnemyTermiteGenerationOdds = 800;

    public float defaultNoSpawningTimer = 1f;

    /// <summary>
    /// The prefab, odds and cooldown must be in the inherited fields before base.Start() reads the
    /// spawner state.
    /// </summary>
    public override void Start()
    {
        objectPrefab = mediumEnemyTermitePrefab;
        objectSpritePrefab = mediumEnemyTermitePrefab;
        objectGenerationOdds = defaultMediumEnemyTermiteGenerationOdds;
        defaultObjectGenerationOdds = defaultMediumEnemyTermiteGenerationOdds;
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
                // The cap is shared with the other termite spawners through the game manager's
                // count, which this method raises after each spawn.
                if (_gameManager.EnemyTermiteAmount < _gameManager.MaxEnemyTermiteAmount)
                {
                    // The integer Random.Range excludes its maximum, so the starting odds of 800
                    // give a 1 in 799 chance per step.
                    if (Random.Range(1, objectGenerationOdds) == 1)
                    {
                        float randomX = Random.Range(_xMin, _xMax);
                        GameObject enemyTermite = Instantiate(objectPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                        _gameManager.EnemyTermiteAmount++;
                        EnemyTermite termiteAI = enemyTermite.GetComponent<EnemyTermite>();

                        // "down" spawns on the low line. Any other side goes to the high line with
                        // the x scale set to -1.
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
                            // Only one modifier applies, and energy boost is checked first. For
                            // example, 800 divided by 1.5 gives 533.33, which is truncated to 533.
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
                        // Missing lowers the odds one step at a time, so a spawn is certain once
                        // the odds reach 2.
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
