/*
 * Raises GameManager.MaxEnemyTermiteAmount by one every 60 seconds of fixed-step time, starting
 * from the cap of 4 that GameManager.Reset sets.
 */
using UnityEngine;

public class IncreaseMaxEnemyTermiteAmount : MonoBehaviour
{
    // SCRIPT REFERENCES
    private GameManager _gameManager;

    // TIMER PROPERTIES
    public float timer;
    private float defaultTimer = 60f;

	// Use this for initialization
    void Start ()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Start overwrites any inspector value of the public timer.
        timer = defaultTimer;
    }

    void FixedUpdate()
    {
        if (timer <= 0)
        {
            _gameManager.MaxEnemyTermiteAmount++;
            timer = defaultTimer;
        }
        else
        {
            timer -= Time.fixedDeltaTime;
        }
    }
}
