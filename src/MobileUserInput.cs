/*
 * Turns device input into the termite's next position, by touch or by tilt depending on the game
 * manager's control scheme; both methods scale the given speed by the control sensitivity and a
 * factor of 0.25.
 */
using UnityEngine;

public class MobileUserInput : UserInput
{

    private GameManager _gameManager;
    private Vector3 touchPosition;

    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // initialize touchPosition to something obviously wrong
        touchPosition = new Vector3(0, 0, -1);
    }

    public override Vector3 getPosition(Vector3 position, float speed)
    {
        // Only the exact string "Touch Controls" selects touch; any other value uses tilt.
        if (_gameManager.controlScheme == "Touch Controls")
        {
            return getPositionUsingTouchControls(position,speed);
        }
        else
        {
            return getPositionUsingTiltControls(position,speed);
        }
    }

    public Vector3 getPositionUsingTiltControls(Vector3 position, float speed)
    {
        speed = speed * _gameManager.controlSensitivity * 0.25f;
        Vector3 movement;
        if (_gameManager.verticalOrientation)
        {
            movement = new Vector3(
                speed * Input.acceleration.x,
                speed * Input.acceleration.y,
                0
            );
        }
        else
        {
            // With the play field horizontal the axes swap: x follows negative tilt y and y
            // follows tilt x.
            movement = new Vector3(
                speed * -Input.acceleration.y,
                speed * Input.acceleration.x,
                0
            );
        }
        return position + movement;
    }

    public Vector3 getPositionUsingTouchControls(Vector3 position, float speed)
    {
        speed = speed * _gameManager.controlSensitivity * 0.25f;
        // Only a single touch updates the target; with zero or several touches the last target is
        // kept, so the termite keeps heading to where it was last touched.
        if (Input.touchCount == 1)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            touchPosition.z = 0; // z value of Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position) is -10, but termite z value is 0
        }
        if (touchPosition.z != -1) // if touchPosition was set to something other than the default
        {
            // Moves at most speed per call without overshooting the target, so speed 1 with
            // sensitivity 2 gives 0.5 units per call.
            return Vector3.MoveTowards(position, touchPosition, speed);
        }
        else
        {
            return position;
        }
    }

}
