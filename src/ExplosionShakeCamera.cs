/*
 * Moves the camera one shake step in each fixed step in which the game manager's explosion flag is
 * set, then clears the flag. Its range is wider than the mouse shake's.
 */
using UnityEngine;

public class ExplosionShakeCamera : ShakeCamera
{

    // Use this for initialization
    public override void Start()
    {
        positionPercentage = 0.015f;
        movementSpeedPercentage = 1f;
        base.Start();
    }

    void FixedUpdate()
    {
        if (_gameManager.ExplosionShakeScreen)
        {
            MoveScreen();
            _gameManager.ExplosionShakeScreen = false;
        }
    }
}
