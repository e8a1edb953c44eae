/*
 * Picks a random direction of -1 or 1 when the object awakes.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public int direction;

    // Use this for initialization
    void Awake ()
    {
        direction = Random.Range(0, 2);
        if (direction == 0)
            direction = -1;
	}
}
