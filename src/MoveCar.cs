/*
 * Moves a car sideways at a fixed speed in the direction chosen by Car. It does so only once the
 * car is at or below a threshold just above the visible area.
 */
using UnityEngine;

public class MoveCar : MoveObject
{

    private int direction;
    public float carSpeed = 0.04f;
    public float yStartMovingThreshold;
    private Car carScript;

    // Use this for initialization
    public override void Start ()
    {
        speed = carSpeed;
        carScript = GetComponent<Car>();
        GameManager _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        GameObject cameraObject = GameObject.Find("Camera");
        Camera cameraObjectToCheck = cameraObject.GetComponent<Camera>();
        Sprite carSprite = GetComponent<SpriteRenderer>().sprite;
        float screenRatio = 0f;
        float spriteSize = 0;
        if (_gameManager.verticalOrientation)
        {
            screenRatio = cameraObjectToCheck.orthographicSize;
            spriteSize = carSprite.bounds.size.y;
        }
        else
        {
            screenRatio = cameraObjectToCheck.orthographicSize * cameraObjectToCheck.aspect;
            spriteSize = carSprite.bounds.size.x;
        }
        // The threshold is the camera centre plus half the view along the orientation's axis plus
        // half the sprite. Example: camera y 0, half view 5 and sprite 2 give 6.
        yStartMovingThreshold = cameraObject.transform.position.y + screenRatio + spriteSize / 2.0f;
        base.Start();
    }
	
	public override void FixedUpdate () {
        // Above the threshold the car does not move sideways.
        if (transform.position.y <= yStartMovingThreshold)
        {
            // The direction is read from Car on every step.
            transform.position += new Vector3(speed * carScript.direction, 0, 0);
        }
    }
}
