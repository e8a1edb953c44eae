using UnityEngine;
using System.Collections;

/// <summary>
/// Base for random ambient sounds; subclasses fill the fields below before calling base Start.
/// </summary>
public class PlaySoundEffects : MonoBehaviour {
	
	protected ArrayList soundEffectTitles;
	
	protected float minDefaultDelayTimer;
	protected float maxDefaultDelayTimer;
	private float delayTimer;
	protected float startDelayTimer;
	
	private SoundManager soundManagerScript;
	protected float volumeLevel;
	
	// Use this for initialization
	public virtual void Start () {
		soundManagerScript = GameObject.Find ("GameManager").GetComponent<SoundManager> ();
		// startDelayTimer must be set before this runs; it only seeds the first delay.
		delayTimer = startDelayTimer;
	}
	
	// Update is called once per frame
	void Update () {
			// Counts down in scaled frame time, so it halts while timeScale is 0.
			if (delayTimer <= 0)
			{
				//selects a random sound from the soundEffectTitles ArrayList
				int randomSoundIndex = Random.Range (0, soundEffectTitles.Count);
				soundManagerScript.PlaySound(soundEffectTitles[randomSoundIndex].ToString(), volumeLevel);
				
				//sets new delay timer
				setDelayTimer();
			}
			
			else
			{
				delayTimer -= Time.deltaTime;
			}
	}
	
	//selects a random value from the range defined by minDefaultDelayTimer and maxDefaultDelayTimer
	void setDelayTimer ()
	{
		// Float Random.Range includes both ends; the overshoot below zero is not carried over.
		delayTimer = Random.Range (minDefaultDelayTimer, maxDefaultDelayTimer);
	}
}
