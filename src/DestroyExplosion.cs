using UnityEngine;

public class DestroyExplosion : MonoBehaviour
{
    private Explosion explosionScript;
    public float explosionLength;

    // Use this for initialization
    void Start ()
    {
        explosionScript = GetComponent<Explosion>();
        // Zero is treated as unset and falls back to 1.07.
        if (explosionLength == 0)
            explosionLength = 1.07f;
    }

    // Update is called once per frame
    void Update ()
    {
        // The timer advances in fixed steps, and this checks it every frame.
        if (explosionScript.explosionTimer >= explosionLength)
        {
            Destroy(gameObject);
        }
    }
}
