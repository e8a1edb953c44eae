/*
 * Sways the object's x between -swayAmount and +swayAmount after an initial wait of swayTimer
 * seconds. Each time it turns, it plays a creak through the game manager's SoundManager.
 */
using UnityEngine;

public class WindSway : MonoBehaviour {

    private Transform _background;
    private GameObject _gameManager;
    public float swayTimer = 60.0f;
    public float swayAmount = 0.2f;

    private string _direction = "left";

    // Use this for initialization
    void Start ()
    {
        _gameManager = GameObject.Find("GameManager");
    }
    
    void FixedUpdate ()
    {
        // The wait counts down only once; after it runs out, the timer is no longer decremented.
        if (swayTimer <= 0.0f)
        {
            if (_direction == "left")
            {
                // Each step covers a quarter of the fixed step's fraction of the way to the end,
                // plus a small constant push so x reaches the end instead of only nearing it.
                // Example: a 0.02 step gives a lerp factor of 0.005 and a push of 0.00004.
                var x = Mathf.Lerp(transform.position.x, -swayAmount, Time.fixedDeltaTime / 4.0f) - Time.fixedDeltaTime / 500.0f;
                transform.position = new Vector3(x, transform.position.y, transform.position.z);
                if (transform.position.x <= -swayAmount)
                {
                    _direction = "right";
                    _gameManager.GetComponent<SoundManager>().PlaySound("creak", 1.0f);
                }
            }
            else
            {
                // This mirrors the leftward step, pushing right so x reaches +swayAmount.
                var x = Mathf.Lerp(transform.position.x, swayAmount, Time.fixedDeltaTime / 4.0f) + Time.fixedDeltaTime / 500.0f;
                transform.position = new Vector3(x, transform.position.y, transform.position.z);
                if (transform.position.x >= swayAmount)
                {
                    _direction = "left";
                    _gameManager.GetComponent<SoundManager>().PlaySound("creak", 1.0f);
                }
            }
        }
        else
        {
            swayTimer -= Time.fixedDeltaTime;
        }
    }
}
