/*
 * Each physics step moves the object down by the GameManager's object speed scaled by
 * percentGlobalSpeed, and the move is not scaled by frame time.
 */
using UnityEngine;

public class MoveObjectDownward : MonoBehaviour {
	private GameManager _gameManager;
	public float percentGlobalSpeed = 1;

	// Use this for initialization
	void Start () {
		_gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
		
	// Update is called once per frame
	void FixedUpdate () {
		float speed = _gameManager.ObjectSpeed * percentGlobalSpeed;

		// Only one multiplier applies: when both flags are set, the energy boost wins over poison.
		if (_gameManager.EnergyBoost) {
			speed *= _gameManager.EnergyBoostMultiplier;
		} else if (_gameManager.Poisoned) {
			speed *= _gameManager.PoisonMultiplier;
		}

		transform.position -= new Vector3(0f, speed, 0f);
	}
}
