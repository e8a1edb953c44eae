/*
 * Sets this object's horizontal and vertical speeds for the shared background movement.
 */
using UnityEngine;

public class MoveAirplane2 : MoveTreeBackgroundObject
{
    void Start()
    {
        objectScript = GetComponent<TreeBackgroundObject>();
        xSpeed = 0.01f;
        ySpeed = 0.0025f;
    }
}
