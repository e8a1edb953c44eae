/*
 * Drops tree branches from the top start line at x 0, using its own spawn loop with no
 * _spawningEnabled check. Each branch gets a random tilt and is mirrored half of the time. The
 * spawn chance and the pause between spawns follow the same odds-and-timer scheme as the other
 * spawners.
 */
using UnityEngine;

public class CreateBranches : CreateObjects {
    // GameObject's
    public GameObject branchPrefab;
    public GameObject branchSpritePrefab;

    public int defaultBranchGenerationOdds = 400;
    public float defaultNoSpawningTimer = 1f;

    public override void Start() {
        objectPrefab = branchPrefab;
        objectSpritePrefab = branchSpritePrefab;
        objectGenerationOdds = defaultBranchGenerationOdds;
        defaultObjectGenerationOdds = defaultBranchGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        base.Start();
    }

    public override void FixedUpdate() {
        if (objectNoSpawningTimer <= 0) {
            // Random.Range with ints excludes the upper bound, so the chance is 1 in (odds - 1).
            // Each miss lowers the odds by one, so starting from 400 a spawn is certain once 398
            // misses have brought the odds to 2.
            if (Random.Range(1, objectGenerationOdds) == 1) {
                GameObject branch = (GameObject)Instantiate(branchPrefab, new Vector3(0, _yHighStartPosition, 0), Quaternion.identity);
                float randomRotation = Random.Range(1f, 20f);
                // Half of the branches are mirrored by setting scale x to -1, and their tilt is
                // negated so they lean the other way.
                if (Random.value > 0.5f) {
                    branch.transform.localScale = new Vector3(-1, branch.transform.localScale.y, branch.transform.localScale.z);
                    randomRotation *= -1;
                }
                branch.transform.rotation = Quaternion.Euler(new Vector3(0, 0, randomRotation));

                // After a spawn, odds and pause reset to their defaults and are then divided by
                // the boost or poison multiplier. With a multiplier of 3, 400 / 3 = 133.3, which
                // truncates to 133.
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
