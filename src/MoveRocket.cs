using UnityEngine;

public class MoveRocket : MoveTreeBackgroundObject {

	// Use this for initialization
	void Start () {
		// Speeds are units per step for the base mover.
		objectScript = GetComponent<TreeBackgroundObject>();

		//set speed
		xSpeed = 0.02f;
		// Negative ySpeed, opposite in sign to the paper airplane's.
		ySpeed = -0.003f;
	}
}
