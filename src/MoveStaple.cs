/*
 * Moves a staple straight down each physics step. On level5 it falls at 0.5625 of the inspector
 * speed, so the default 0.09 becomes 0.050625.
 */
using UnityEngine;

public class MoveStaple : MoveObject {
	public float stapleSpeed = 0.09f;
		
	public override void Start () {
		if (Application.loadedLevelName == "level5") {
			stapleSpeed *= 0.5625f;
		}

		speed = stapleSpeed;
		base.Start();
	}
	
	// Update is called once per frame
	public override void FixedUpdate() {
		transform.position += new Vector3(0f, speed * -1, 0f);
	}
}
