/*
 * Ramps up difficulty over a run. On the first Update after Reset it applies a one-off step chosen
 * from the saved difficulty, then one 0.98 step every defaultIncreaseDifficultyTime seconds. Each
 * step divides GameManager.ObjectSpeed by the percentage and multiplies by it the default and
 * current odds and no-spawn timers of every CreateObjects under this object, plus the
 * spawning-disabled timer of BlowUpEnemies. Only the default values are floored.
 */
using UnityEngine;

public class IncreaseDifficulty : MonoBehaviour
{
    // SCRIPT REFERENCES
    private GameManager _gameManager;
    private BlowUpEnemies blowUpEnemiesScript;

    // DIFFICULTY PROPERTIES
    public float defaultIncreaseDifficultyTime = 5f;
    private float _increaseDifficultyTimer;
    /// <summary>
    /// Makes the difficulty-based adjustment run once per Reset, on the first Update.
    /// </summary>
    private bool adjustedInitialSpeeds;
    public float initialSpeedPercentage = 1.0f;

	// Use this for initialization
	void Start ()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        blowUpEnemiesScript = _gameManager.GetComponent<BlowUpEnemies>();

        Reset();
    }

    void Reset()
    {
        _increaseDifficultyTimer = defaultIncreaseDifficultyTime;
        adjustedInitialSpeeds = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!adjustedInitialSpeeds)
        {
            adjustedInitialSpeeds = true;
            // A missing or unknown difficulty keeps the 1.0 percentage, so the first step then
            // changes nothing when initialSpeedPercentage is 1.
            string levelDifficulty = PlayerPrefs.GetString("Difficulty");
            float percentage = 1.0f;
            switch (levelDifficulty)
            {
                case "Normal":
                    percentage = 1.0f;
                    break;
                case "Hard":
                    percentage = 0.7f;
                    break;
                case "Insane":
                    percentage = 0.5f;
                    break;
            }
            // Hard with initialSpeedPercentage 1 passes 0.7: speed 0.02 becomes about 0.0286 and
            // odds of 10 become 7.
            increaseDifficulty(percentage/initialSpeedPercentage);
        }

        // Uses scaled time, so the ramp stops while the game is paused.
        _increaseDifficultyTimer = _increaseDifficultyTimer - Time.deltaTime;
        if (_increaseDifficultyTimer <= 0f)
        {
            _increaseDifficultyTimer = defaultIncreaseDifficultyTime;
            // Each step is about 2 percent faster: 0.02 / 0.98 ≈ 0.0204.
            increaseDifficulty(0.98f);
        }
    }

    void increaseDifficulty(float percentage)
    {
        _gameManager.ObjectSpeed /= percentage;

        CreateObjects[] createObjectScripts = GetComponentsInChildren<CreateObjects>();

        foreach (CreateObjects createObjectScript in createObjectScripts)
        {
            createObjectScript.defaultObjectGenerationOdds = getNewOdds(createObjectScript.defaultObjectGenerationOdds, percentage);
            createObjectScript.defaultObjectNoSpawningTimer = getNewNoSpawningTimer(createObjectScript.defaultObjectNoSpawningTimer, percentage);

            createObjectScript.objectGenerationOdds = (int) (createObjectScript.objectGenerationOdds * percentage);
            createObjectScript.objectNoSpawningTimer *= percentage;
        }

        blowUpEnemiesScript.defaultEnemySpawningDisabledTimer = getNewEnemySpawningDisabledTimer(blowUpEnemiesScript.defaultEnemySpawningDisabledTimer, percentage);
        // Keeps the shake threshold 0.5 s under the timer; with the timer's floor of 1.0 the
        // threshold cannot drop below 0.5.
        blowUpEnemiesScript.screenShakeTimerThreshold = blowUpEnemiesScript.defaultEnemySpawningDisabledTimer - 0.5f;
    }

    int getNewOdds(float odds, float percentage)
    {
        odds *= percentage;
        if (odds < 2)
        {
            odds = 2;
        }
        // The floor is checked before truncating: odds of 3 at 0.98 give 2.94, which passes the
        // floor and becomes 2.
        return (int)odds;
    }

    float getNewNoSpawningTimer(float timer, float percentage)
    {
        timer *= percentage;
        if (timer < 0.1f)
        {
            // No-spawn timers never drop below 0.1 s; 0.1 at 0.98 gives 0.098, which is raised
            // back to 0.1.
            timer = 0.1f;
        }
        return timer;
    }

    float getNewEnemySpawningDisabledTimer(float timer, float percentage)
    {
        timer *= percentage;
        if (timer < 1.0f)
        {
            timer = 1.0f;
        }
        return timer;
    }
}
