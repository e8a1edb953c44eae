/*
 * Counts the seconds since the explosion started, in fixed steps, for other scripts to read.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float explosionTimer;

    // Use this for initialization
    void Start()
    {
        explosionTimer = 0.0f;
    }

    void FixedUpdate()
    {
        explosionTimer += Time.fixedDeltaTime;
    }
}
