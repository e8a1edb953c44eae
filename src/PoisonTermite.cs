/*
 * Counterpart of the energy boost for poison: poisonTermite either cancels a running boost or
 * starts or refreshes a five-second poisoning, and FixedUpdate ends it when the timer runs out. A
 * new poisoning divides every CreateObjects' odds and no-spawn timer by PoisonMultiplier (0.8, so
 * both grow), and expiry multiplies them back. The shared Poisoned flag keeps the scaling to once
 * per poisoning. The component needs GameManager and SoundManager beside it and Termite1 in the
 * scene by Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PoisonTermite : MonoBehaviour
{
    // SCRIPT REFERENCES
    private GameManager _gameManager;

    // OBJECT REFERENCES
    private Animator termiteAnimator;

    // POISON PROPERTIES
    private float defaultPoisonTimer = 5.0f;
    private float poisonTimer;

    public GameObject poisonIndicatorObject;

	// Use this for initialization
    void Start()
    {
        _gameManager = GetComponent<GameManager>();

        termiteAnimator = GameObject.Find("Termite1").GetComponent<Animator>();
        Reset();
    }

    void Reset()
    {
        _gameManager.Poisoned = false;
        poisonTimer = defaultPoisonTimer;
    }

    void FixedUpdate()
    {
        if (_gameManager.Poisoned)
        {
            // Fixed-step countdown, so it freezes while timeScale is 0.
            poisonTimer = poisonTimer - Time.fixedDeltaTime;

            if (poisonTimer <= 0f)
            {
                CreateObjects[] createObjectScripts = GetComponentsInChildren<CreateObjects>();
                foreach (CreateObjects createObjectScript in createObjectScripts)
                {
                    // Odds of 10 become (int)(10 / 0.8) = 12 at poisoning and (int)(12 * 0.8) = 9
                    // here, because both steps truncate.
                    createObjectScript.objectGenerationOdds = (int)(createObjectScript.objectGenerationOdds * _gameManager.PoisonMultiplier);
                    createObjectScript.objectNoSpawningTimer *= _gameManager.PoisonMultiplier;
                }
                _gameManager.Poisoned = false;
                termiteAnimator.SetBool("Poisoned", false);
            }
        }
    }

	public void poisonTermite()
	{
        // The sound plays on every pickup at 0.7 volume, even when the pickup only cancels a
        // boost.
        GetComponent<SoundManager>().PlaySound("poison", 0.7f);

        foreach (GameObject energyBoostIndicatorObject in GameObject.FindGameObjectsWithTag("Gauge"))
        {
            Destroy(energyBoostIndicatorObject);
        }

        // A running boost is cancelled instead, and no poisoning starts.
        if (_gameManager.EnergyBoost)
        {
            _gameManager.EnergyBoost = false;
            termiteAnimator.SetBool("EnergyEffect", false);
        }
        else
        {
            // Only a poisoning that is not already running rescales the spawners; a repeat pickup
            // only restarts the timer.
            if (!_gameManager.Poisoned)
            {
                CreateObjects[] createObjectScripts = GetComponentsInChildren<CreateObjects>();
                foreach (CreateObjects createObjectScript in createObjectScripts)
                {
                    createObjectScript.objectGenerationOdds = (int)(createObjectScript.objectGenerationOdds / _gameManager.PoisonMultiplier);
                    createObjectScript.objectNoSpawningTimer /= _gameManager.PoisonMultiplier;
                }
            }
            _gameManager.Poisoned = true;
            poisonTimer = defaultPoisonTimer;

            GameObject poisonIndicatorEffect = Instantiate(poisonIndicatorObject);
            termiteAnimator.SetBool("Poisoned", true);
            poisonIndicatorEffect.transform.parent = Camera.main.transform;
            rotateObject(poisonIndicatorEffect.transform);

            Destroy(poisonIndicatorEffect, 5.01f);
        }
	}

    void rotateObject(Transform objectTransform)
    {
        if (!_gameManager.verticalOrientation)
        {
            objectTransform.Rotate(0, 0, 90);
        }
        else
        {
            // Unlike the boost version, vertical orientation resets the indicator's rotation to
            // identity.
            objectTransform.rotation = Quaternion.identity;
        }
    }
}
