/*
 * Runs the energy-drink boost: giveEnergyBoost either cures poison or starts or refreshes a
 * five-second boost, and FixedUpdate counts it down and ends it. Starting a new boost divides the
 * odds and no-spawn timer of every CreateObjects on this object or its children by
 * GameManager.EnergyBoostMultiplier, and expiry multiplies them back. The shared EnergyBoost flag
 * keeps that scaling to once per boost. The component must sit beside GameManager and
 * SoundManager, and Termite1 must exist by Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GiveEnergyBoost : MonoBehaviour
{
    // SCRIPT REFERENCES
    private GameManager _gameManager;
    private SoundManager _soundManager;

    // OBJECT REFERENCES
    private Animator termiteAnimator;

    // ENERGY BOOST PROPERTIES
    private float defaultEnergyBoostTimer = 5.0f;
    /// <summary>
    /// Counted in fixed-step seconds; FixedUpdate does not run at timeScale 0, so the boost freezes
    /// while paused.
    /// </summary>
    private float energyBoostTimer;

    public GameObject pointMultiplierEffect;
    public GameObject energyIndicatorObject;

	// Use this for initialization
    void Start()
    {
        _gameManager = GetComponent<GameManager>();
        _soundManager = GetComponent<SoundManager>();

        termiteAnimator = GameObject.Find("Termite1").GetComponent<Animator>();
        Reset();
    }

    void Reset()
    {
        _gameManager.EnergyBoost = false;
        energyBoostTimer = defaultEnergyBoostTimer;
    }

    void FixedUpdate()
    {
        if (_gameManager.EnergyBoost)
        {
            // Counts down only while the shared flag is set, so a boost ended elsewhere stops the
            // countdown.
            energyBoostTimer = energyBoostTimer - Time.fixedDeltaTime;

            if (energyBoostTimer <= 0f)
            {
                CreateObjects[] createObjectScripts = GetComponentsInChildren<CreateObjects>();
                foreach (CreateObjects createObjectScript in createObjectScripts)
                {
                    // Both steps truncate to int: odds of 10 become (int)(10 / 1.5) = 6 when the
                    // boost starts and (int)(6 * 1.5) = 9 here.
                    createObjectScript.objectGenerationOdds = (int)(createObjectScript.objectGenerationOdds * _gameManager.EnergyBoostMultiplier);
                    createObjectScript.objectNoSpawningTimer *= _gameManager.EnergyBoostMultiplier;
                }
                _gameManager.EnergyBoost = false;
                termiteAnimator.SetBool("EnergyEffect", false);
            }
        }
    }

	public void giveEnergyBoost(Vector3 pointEffectOffset, Vector3 termitePosition)
	{
        // Clears existing Gauge-tagged indicators on every pickup, so they do not pile up on
        // screen, including when the drink only cures poison.
        foreach (GameObject gauge in GameObject.FindGameObjectsWithTag("Gauge"))
        {
            Destroy(gauge);
        }

        // While poisoned, the drink clears the poison and starts no boost.
        if (_gameManager.Poisoned)
        {
            _gameManager.Poisoned = false;
            termiteAnimator.SetBool("Poisoned", false);
        }
        else
        {
            // Only a boost that is not already running rescales the spawners; a second drink
            // during a boost only restarts the timer.
            if (!_gameManager.EnergyBoost)
            {
                CreateObjects[] createObjectScripts = GetComponentsInChildren<CreateObjects>();
                foreach (CreateObjects createObjectScript in createObjectScripts)
                {
                    createObjectScript.objectGenerationOdds = (int)(createObjectScript.objectGenerationOdds / _gameManager.EnergyBoostMultiplier);
                    createObjectScript.objectNoSpawningTimer /= _gameManager.EnergyBoostMultiplier;
                }
            }
            _gameManager.EnergyBoost = true;
            energyBoostTimer = defaultEnergyBoostTimer;

            GameObject energyIndicatorEffect = Instantiate(energyIndicatorObject);
            energyIndicatorEffect.transform.parent = Camera.main.transform;
            rotateObject(energyIndicatorEffect.transform);

            // Lifetime of 5.01 s, just past the 5 s boost timer.
            Destroy(energyIndicatorEffect, 5.01f);

            termiteAnimator.SetBool("EnergyEffect", true);

            GameObject pointEffect = (GameObject) Instantiate(pointMultiplierEffect, termitePosition + pointEffectOffset, Quaternion.identity);
            // The point effect prefab needs at least one child, since only child 0 is rotated.
            rotateObject(pointEffect.transform.GetChild(0));
        }

        _soundManager.PlaySound("whoosh");
	}

    void rotateObject(Transform objectTransform)
    {
        // In horizontal orientation the effect is turned 90 degrees about z; in vertical
        // orientation it is left as spawned.
        if (!_gameManager.verticalOrientation)
        {
            objectTransform.transform.Rotate(0, 0, 90);
        }
    }
}
