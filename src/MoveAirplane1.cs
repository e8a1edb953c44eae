/*
 * Sets this object's horizontal and vertical speeds for the shared background movement.
 */
using UnityEngine;

public class MoveAirplane1 : MoveTreeBackgroundObject
{
	void Start ()
    {
        objectScript = GetComponent<TreeBackgroundObject>();
        xSpeed = 0.015f;
        ySpeed = 0.0025f;
    }
}
