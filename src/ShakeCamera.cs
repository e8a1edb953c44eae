/*
 * Base for camera shakes. At start it derives a horizontal range around the camera's x from the
 * view width and a subclass-set percentage. Each MoveScreen call moves one step, bouncing between
 * the ends of that range. Subclasses set both percentages before calling base.Start, which reads
 * them.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private float maxPosition;
    private float minPosition;
    private float startPosition;
    protected GameManager _gameManager;
    private float movementSpeed;
    private bool increasePosition = true;
    protected float positionPercentage;
    protected float movementSpeedPercentage;

    // Use this for initialization
    public virtual void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Camera cameraObjectToChecl = GetComponent<Camera>();
        float screenRatio = cameraObjectToChecl.orthographicSize * cameraObjectToChecl.aspect;
        // Example: size 5, aspect 1.6 and positionPercentage 0.015 give a half-width of 8, a range
        // of plus or minus 0.12, and steps of 0.12 at speed percentage 1.
        float distanceToMove = screenRatio * positionPercentage;
        startPosition = transform.position.x;
        maxPosition = startPosition + distanceToMove;
        minPosition = startPosition - distanceToMove;
        movementSpeed = distanceToMove * movementSpeedPercentage;
    }

    protected void MoveScreen()
    {
        // The direction flips only after a step reaches or passes an end, so the camera can
        // overshoot an end by less than one step.
        if (increasePosition)
        {
            transform.position += new Vector3(movementSpeed, 0, 0);
            if (transform.position.x >= maxPosition)
            {
                increasePosition = false;
            }
        }
        else {
            transform.position -= new Vector3(movementSpeed, 0, 0);
            if (transform.position.x <= minPosition)
            {
                increasePosition = true;
            }
        }
    }
}
