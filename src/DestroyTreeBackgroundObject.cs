/*
 * Destroys a horizontally drifting tree decoration once it has fully left the camera view. Start
 * needs a TreeBackgroundObject on the same object, and computes a fixed x limit on the side
 * opposite the spawn side: the camera edge plus half the sprite's scaled width. FixedUpdate then
 * checks that limit on every physics step.
 */
using UnityEngine;

public class DestroyTreeBackgroundObject : MonoBehaviour {

	protected float xThreshold;
	protected TreeBackgroundObject objectScript;

	// Use this for initialization
	void Start () 
	{
		objectScript = GetComponent<TreeBackgroundObject> ();

		GameObject camera = GameObject.Find ("Camera");
		Camera gameCamera = camera.GetComponent<Camera> ();
		Sprite objectSprite = gameObject.GetComponent<SpriteRenderer> ().sprite;

		// Half the visible width in world units is the orthographic half-height times the aspect
		// ratio; for example, size 5 and aspect 1.6 give 8.
		float cameraXSize = (gameCamera.orthographicSize * gameCamera.aspect);
		
		if(objectScript.spawnSide == "left")
		{
			xThreshold = camera.transform.position.x + cameraXSize + (objectSprite.bounds.size.x * 0.5f * Mathf.Abs (transform.localScale.x));
		}
		else
		{
			xThreshold = camera.transform.position.x - cameraXSize - (objectSprite.bounds.size.x * 0.5f * Mathf.Abs(transform.localScale.x));
		}

	}

	void FixedUpdate () 
	{
		// If object is off screen, destroy
		if((objectScript.spawnSide == "left" && transform.position.x > xThreshold) ||
		   (objectScript.spawnSide == "right" && transform.position.x < xThreshold))
		{
			Destroy(gameObject);
		}
	}
}
