using UnityEngine;

public class MovePaperAirplane : MoveTreeBackgroundObject {

	// Use this for initialization
	void Start () {
		// Speeds are units per step for the base mover.
		objectScript = GetComponent<TreeBackgroundObject>();

		//set speed
		xSpeed = 0.04f;
		// Positive ySpeed, opposite in sign to the rocket's.
		ySpeed = 0.008f;
	}
}
