/*
 * Moves a tree decoration down by ySpeed and sideways by xSpeed on every physics step.
 */
using UnityEngine;

public class MoveTreeBackgroundObject : MonoBehaviour {

	protected TreeBackgroundObject objectScript;
	protected float xSpeed;
	protected float ySpeed;

	void FixedUpdate () 
	{
		// Only "left" moves right; any other side value moves left.
		float xMovement = (objectScript.spawnSide == "left") ? xSpeed: -xSpeed;
		transform.position += new Vector3 (xMovement, -ySpeed, 0);
	}
}
