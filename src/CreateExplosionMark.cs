/*
 * Leaves one mark prefab at an explosion's position once the timer of the sibling Explosion
 * component reaches a quarter second.
 */
using UnityEngine;

public class CreateExplosionMark : MonoBehaviour
{
    private GameManager gameManagerScript;
    private float explosionMarkTime = 0.25f;
    private bool explosionMarkCreated;
    private Explosion explosionScript;
    // Use this for initialization
    void Start ()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        explosionMarkCreated = false;
        explosionScript = GetComponent<Explosion>();
    }

    void FixedUpdate ()
    {
        // The flag keeps it to one mark per explosion, since the timer keeps rising past the
        // threshold.
        if (!explosionMarkCreated && explosionScript.explosionTimer >= explosionMarkTime)
        {
            GameObject explosionMarkObject = (GameObject)Instantiate(gameManagerScript.explosionMarkPrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z), Random.rotation);
            // Zeroes the x and y parts of the random rotation and keeps its z and w parts, leaving
            // only a turn about the z axis.
            explosionMarkObject.transform.rotation = new Quaternion(0f, 0f, explosionMarkObject.transform.rotation.z, explosionMarkObject.transform.rotation.w);
            explosionMarkCreated = true;
        }
    }
}
