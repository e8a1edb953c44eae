/*
 * Does the same one-step shake as the explosion variant, triggered by the game manager's mouse
 * flag, with a smaller range and half the speed.
 */
using UnityEngine;

public class MouseShakeCamera : ShakeCamera
{
    // Use this for initialization
    public override void Start()
    {
        positionPercentage = 0.0052f;
        movementSpeedPercentage = 0.5f;
        base.Start();
    }

    void FixedUpdate()
    {
        if (_gameManager.MouseShakeScreen)
        {
            MoveScreen();
            _gameManager.MouseShakeScreen = false;
        }
    }
}
