/*
 * Spawns one rocket between 120 and 150 seconds, tilted 30 degrees, in the lower half of the view.
 */
using UnityEngine;

public class CreateRocket : CreateTreeBackgroundObjects {
    // GameObject's
    public GameObject rocketPrefab;

    /// <summary>
    /// Replaces the base Start instead of calling it. It repeats the off-screen x calculation but
    /// uses its own y range, and base.Reset() then picks the creation time from the limits set
    /// above.
    /// </summary>
    public override void Start() {
        minObjectCreationTime = 120f;
        maxObjectCreationTime = 150f;

        objectRotation = 30f;
        objectPrefab = rocketPrefab;

        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        GameObject cameraObject = GameObject.Find("Camera");
        Camera cameraComponent = cameraObject.GetComponent<Camera>();
        Sprite sprite = objectPrefab.GetComponent<SpriteRenderer>().sprite;
        float screenWidth = cameraComponent.orthographicSize * cameraComponent.aspect;
        float screenHeight = cameraComponent.orthographicSize;

        xLeftStartingPosition = cameraObject.transform.position.x - screenWidth - sprite.bounds.size.x * 0.5f * objectPrefab.transform.localScale.x;
        xRightStartingPosition = cameraObject.transform.position.x + screenWidth + sprite.bounds.size.x * 0.5f * objectPrefab.transform.localScale.x;
		// The band runs from the bottom edge plus half the scaled sprite height up to the camera
		// centre minus that same half height.
		yMinStartingPosition = cameraObject.transform.position.y - screenHeight + sprite.bounds.size.y * 0.5f * objectPrefab.transform.localScale.y;
		yMaxStartingPosition = cameraObject.transform.position.y - sprite.bounds.size.y * 0.5f * objectPrefab.transform.localScale.y;

        base.Reset();
    }
}
