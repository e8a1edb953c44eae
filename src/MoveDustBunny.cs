/*
 * Drifts a dust bunny down at half its speed while it moves sideways. It bounces off the base
 * class's horizontal limits _xMin and _xMax.
 */
using UnityEngine;

public class MoveDustBunny : MoveObject
{
    private int direction;
    public float dustBunnySpeed = 0.01f;

    public override void Start()
    {
        speed = dustBunnySpeed;
        direction = Random.Range(0, 2);
        if (direction == 0)
            direction = -1;
        base.Start();
    }

    public override void FixedUpdate()
    {
        transform.position += new Vector3(speed * direction, -(speed * .5f), 0);
        // Crossing a limit clamps x back to that limit and reverses direction, so the bunny never
        // stays outside the range.
        if (transform.position.x < _xMin)
        {
            direction = 1;
            transform.position = new Vector3(_xMin, transform.position.y, transform.position.z);
        }
        else if (transform.position.x > _xMax)
        {
            direction = -1;
            transform.position = new Vector3(_xMax, transform.position.y, transform.position.z);
        }
    }
}
