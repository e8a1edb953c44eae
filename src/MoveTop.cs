/*
 * Moves an object down the screen while it circles a moving center point. Each physics step the
 * center falls at the game's object speed, scaled by this object's share of it and by the boost or
 * poison multiplier, and is kept within the horizontal bounds widened by the radius. The object is
 * then placed on a circle around that center.
 */
using UnityEngine;

public class MoveTop : MoveObject
{

    private GameManager _gameManager;

    public float topSpeed = 0.03f;
    private float circularSpeed = 0.13f;

    private int xDirection;
    private Vector3 centerPosition;
    private float radius;
    private float angle;
    private float circularDirection;

    private MoveObjectDownward moveObjectDownwardScript;
    
    public override void Start()
    {    
        speed = topSpeed;
        // Random.Range with int arguments excludes the upper bound, so it gives 0 or 1, and 0 is
        // mapped to -1.
        xDirection = Random.Range(0, 2);
        if (xDirection == 0)
        {
            xDirection = -1;
        }
        circularDirection = Random.Range(0, 2);
        if (circularDirection == 0)
        {
            circularDirection = -1;
        }
        centerPosition = transform.position;
        // The radius, between 0.15 and 0.3 units, stays fixed for the object's life.
        radius = (Random.Range(0.15f, 0.3f));
        angle = 0;
        moveObjectDownwardScript = GetComponent<MoveObjectDownward>();
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // The base Start is called last, after speed and every field above are set.
        base.Start();
    }

    public override void FixedUpdate()
    {
        float actualSpeed = _gameManager.ObjectSpeed * moveObjectDownwardScript.percentGlobalSpeed;
        if (_gameManager.EnergyBoost)
        {
            actualSpeed = actualSpeed * _gameManager.EnergyBoostMultiplier;
        }
        else if (_gameManager.Poisoned)
        {
            actualSpeed = actualSpeed * _gameManager.PoisonMultiplier;
        }
        centerPosition = centerPosition - new Vector3(0f, actualSpeed, 0f);
        // Clamps the center so the circle reaches at most one radius past either bound.
        if (centerPosition.x < _xMin - radius)
        {
            xDirection = 1;
            centerPosition = new Vector3(_xMin - radius, centerPosition.y, centerPosition.z);
        }
        else if (centerPosition.x > _xMax + radius)
        {
            xDirection = -1;
            centerPosition = new Vector3(_xMax + radius, centerPosition.y, centerPosition.z);
        }
        
        float x = centerPosition.x + radius * Mathf.Cos(angle);
        float y = centerPosition.y + radius * Mathf.Sin(angle);
        transform.position = new Vector3(x, y, centerPosition.z);
        changeAngle();
    }

    public void changeAngle()
    {
        // Each step moves 0.13 radians, about 48 steps per full turn; crossing either end snaps to
        // the other end instead of carrying the overflow.
        angle = angle + circularDirection * circularSpeed;

        if (angle < 0)
        {
            angle = 2 * Mathf.PI;
        }
        else if (angle > 2 * Mathf.PI)
        {
            angle = 0;
        }
    }

}
