/*
 * Base for background spawners that each create a single object once GameManager.TotalTime reaches
 * a random moment between minObjectCreationTime and maxObjectCreationTime. Subclasses set those
 * limits, objectPrefab and objectRotation before calling Start. Start reads the prefab's sprite to
 * place spawn points just outside the left and right screen edges. Each Reset picks a new moment
 * and allows one more object.
 */
using UnityEngine;

public class CreateTreeBackgroundObjects : MonoBehaviour {
    protected GameManager _gameManager;

    protected GameObject objectPrefab;
    protected float objectRotation = 0;

    // Variables
    private bool createdObject;
    protected float minObjectCreationTime;
    protected float maxObjectCreationTime;
    private float objectCreationTime;

    protected float xLeftStartingPosition;
    protected float xRightStartingPosition, yMinStartingPosition, yMaxStartingPosition;

    public virtual void Start() {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        GameObject cameraObject = GameObject.Find("Camera");
        Camera cameraComponent = cameraObject.GetComponent<Camera>();
        Sprite sprite = objectPrefab.GetComponent<SpriteRenderer>().sprite;
		// orthographicSize is half the visible height, so this gives half the visible width. For
		// example, a size of 5 and an aspect of 0.5625 give 2.8125; with the camera at x 0 and a
		// 2-unit sprite at scale 1, the left start is -3.8125.
		float screenWidth = cameraComponent.orthographicSize * cameraComponent.aspect;
        float screenHeight = cameraComponent.orthographicSize;

        xLeftStartingPosition = cameraObject.transform.position.x - screenWidth - sprite.bounds.size.x * 0.5f * objectPrefab.transform.localScale.x;
        xRightStartingPosition = cameraObject.transform.position.x + screenWidth + sprite.bounds.size.x * 0.5f * objectPrefab.transform.localScale.x;

        // The spawn band runs from a third of the half height below the camera centre up to the
        // top edge. It is kept half a scaled sprite inside both ends.
        yMinStartingPosition = cameraObject.transform.position.y - screenHeight*0.33f + sprite.bounds.size.y * 0.5f * objectPrefab.transform.localScale.y;
        yMaxStartingPosition = cameraObject.transform.position.y + screenHeight - sprite.bounds.size.y * 0.5f * objectPrefab.transform.localScale.y;

        Reset();
    }

    protected virtual void Reset() {
        objectCreationTime = getCreationTime();
        createdObject = false;
    }

    void Update() {
        if (shouldCreate()) {
            createObject();
        }
    }

    protected virtual void createObject() {
        createdObject = true;

        // Random.Range(1, 3) returns 1 or 2, so every object starts on the left or the right edge.
        int randomInt = Random.Range(1, 3);
        float xPosition = 0;
        string spawnSide = string.Empty;
        switch (randomInt) {
            case 1:
                xPosition = xLeftStartingPosition;
                spawnSide = "left";
                break;
            case 2:
                xPosition = xRightStartingPosition;
                spawnSide = "right";
                break;
        }
        GameObject backgroundObject = (GameObject)Instantiate(objectPrefab, new Vector3(xPosition, Random.Range(yMinStartingPosition, yMaxStartingPosition), 0), Quaternion.identity);
        TreeBackgroundObject treegroundObjectScript = backgroundObject.GetComponent<TreeBackgroundObject>();
        treegroundObjectScript.spawnSide = spawnSide;
        // The object is instantiated with identity rotation, so rotation.x and rotation.y are 0
        // and only the z tilt applies. Objects on the left are mirrored and tilted by
        // objectRotation, and objects on the right by its negative.
        if (spawnSide == "left") {
            backgroundObject.transform.localScale = new Vector3(-backgroundObject.transform.localScale.x, backgroundObject.transform.localScale.y, backgroundObject.transform.localScale.x);
            backgroundObject.transform.Rotate(backgroundObject.transform.rotation.x, backgroundObject.transform.rotation.y, objectRotation);

        } else {
            backgroundObject.transform.Rotate(backgroundObject.transform.rotation.x, backgroundObject.transform.rotation.y, -objectRotation);

        }
    }

    private bool shouldCreate() {
        return !createdObject && _gameManager.TotalTime >= objectCreationTime;
    }

    private float getCreationTime() {
        return Random.Range(minObjectCreationTime, maxObjectCreationTime);
    }
}
