/*
 * Base for input sources that compute the termite's next position from its current position and
 * speed.
 */
using UnityEngine;

public abstract class UserInput : MonoBehaviour
{
    public abstract Vector3 getPosition(Vector3 position, float speed);
}
