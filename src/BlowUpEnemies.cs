/*
 * Clears every object tagged Enemy in one of two ways and runs a timed pause on enemy spawning.
 * blowUpEnemies replaces each enemy with an explosion, zeroes the termite count and raises
 * GameManager.EnemiesBeingBlownUp. FixedUpdate then counts the pause down, asks for screen shake
 * during its first half second and lowers the flag when the pause runs out. BlowUpEnemiesMilestone
 * swaps each enemy for three tinted confetti bursts and does not start a pause. GameManager and
 * SoundManager must sit on the same GameObject as this component, and an object named
 * AchievementController must exist when Start runs.
 */
using UnityEngine;

public class BlowUpEnemies : MonoBehaviour {
    private GameManager _gameManager;
    private SoundManager _soundManager;
    public float defaultEnemySpawningDisabledTimer = 5f;
    public float screenShakeTimerThreshold;
    private float enemySpawningDisabledTimer;
    private AchievementController achievementController;

    // Prefabs
    public GameObject explosionPrefab;
    public GameObject confettiPrefab;

    public void Start() {
        _gameManager = GetComponent<GameManager>();
        _soundManager = GetComponent<SoundManager>();
        achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
		// This overwrites any inspector value. With the default 5-second pause it gives 4.5, so
		// shake is requested while more than 4.5 seconds remain, which is about the first half
		// second.
		screenShakeTimerThreshold = defaultEnemySpawningDisabledTimer - 0.5f;

        Reset();
    }

    /// <summary>
    /// Zeroing the timer ends a pause in progress on the next FixedUpdate: the countdown drops
    /// below 0, fails the shake test and reaches enableEnemySpawning.
    /// </summary>
    public void Reset() {
        enemySpawningDisabledTimer = 0f;
    }

    public void BlowUpEnemiesMilestone(Color color) {
        _soundManager.PlaySound("confetti");
        foreach (GameObject currEnemyObject in GameObject.FindGameObjectsWithTag("Enemy")) {
            // Each enemy gets three bursts: the given colour, the same colour moved 20% toward
            // black, and the same colour moved 20% toward white.
            GameObject currConfettiObject = (GameObject)Instantiate(confettiPrefab, new Vector3(currEnemyObject.transform.position.x, currEnemyObject.transform.position.y, currEnemyObject.transform.position.z), Quaternion.identity);
            currConfettiObject.GetComponentInChildren<ParticleSystem>().startColor = color;
            GameObject currConfettiObject2 = (GameObject)Instantiate(confettiPrefab, new Vector3(currEnemyObject.transform.position.x, currEnemyObject.transform.position.y, currEnemyObject.transform.position.z), Quaternion.identity);
            currConfettiObject2.GetComponentInChildren<ParticleSystem>().startColor = Color.Lerp(color, Color.black, .2f);
            GameObject currConfettiObject3 = (GameObject)Instantiate(confettiPrefab, new Vector3(currEnemyObject.transform.position.x, currEnemyObject.transform.position.y, currEnemyObject.transform.position.z), Quaternion.identity);
            currConfettiObject3.GetComponentInChildren<ParticleSystem>().startColor = Color.Lerp(color, Color.white, .2f);
            if (!_gameManager.verticalOrientation) {
                currConfettiObject.transform.Rotate(0, 0, 90);
                currConfettiObject2.transform.Rotate(0, 0, 90);
                currConfettiObject3.transform.Rotate(0, 0, 90);
            }

            Destroy(currEnemyObject);
        }
    }

    public void blowUpEnemies() {
        _soundManager.PlaySound("bomb", 0.7f);
        disableEnemySpawning();

        foreach (GameObject currEnemyObject in GameObject.FindGameObjectsWithTag("Enemy")) {
            Instantiate(explosionPrefab, new Vector3(currEnemyObject.transform.position.x, currEnemyObject.transform.position.y, currEnemyObject.transform.position.z), Quaternion.identity);
            Destroy(currEnemyObject);
        }
        // If there was an enemy termite on the screen, reset the amount, so there can a new one spawn again
        _gameManager.EnemyTermiteAmount = 0;
        // The achievement progress is set only when the bomb goes off during an energy boost.
        if (_gameManager.EnergyBoost) {
            achievementController.SetProgressToAchievement("Tell my mom I love her", 1);
        }
    }

    private void disableEnemySpawning() {
        _gameManager.EnemiesBeingBlownUp = true;
        enemySpawningDisabledTimer = defaultEnemySpawningDisabledTimer;
    }

    private void enableEnemySpawning() {
        _gameManager.EnemiesBeingBlownUp = false;
    }

    public void FixedUpdate() {
        if (_gameManager.EnemiesBeingBlownUp) {
            enemySpawningDisabledTimer -= Time.fixedDeltaTime;
            
            // The shake flag is only ever set true here. While the timer is between the threshold
            // and zero, neither branch runs.
            if (enemySpawningDisabledTimer > screenShakeTimerThreshold) {
                _gameManager.ExplosionShakeScreen = true;
            } else if (enemySpawningDisabledTimer <= 0f) {
                enableEnemySpawning();
            }
        }
    }
}
