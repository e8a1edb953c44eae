using UnityEngine;

public class DestroyMissedObject : MonoBehaviour
{
	public float _yLowDestroyPosition; // the edge of the screen at the bottom
	public float _yHighDestroyPosition; // the edge of the screen at the top
	private GameManager _gameManager; // used to update _missedWoodBlock

	void Start()
	{
		// instance variables
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		float halfCameraSize = 0f;

		// adjust destroy locations depending on
		// which orientation we are playing in
		if (_gameManager.verticalOrientation)
		{
			halfCameraSize = camera.orthographicSize;
		}
		else
		{
			// Same axis swap as CreateObjects for horizontal play.
			halfCameraSize = camera.orthographicSize*camera.aspect;
		}

		// NOTE: times 2.5, since the objects spawn in the middle
		// and we are determining the furthest point out of the camera
		_yLowDestroyPosition = camera.transform.position.y - halfCameraSize*2.5f;
		_yHighDestroyPosition = camera.transform.position.y + halfCameraSize*2.5f;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// if the object has left the screen, destroy it
		if (transform.position.y <= _yLowDestroyPosition || transform.position.y >= _yHighDestroyPosition)
		{
			// if the object is a wood block, set the 
			// _missedWoodBlock boolean to true to skip all future levels
			if (gameObject.name.StartsWith("WoodBlock"))
			{
				// StartsWith also matches instantiated copies, whose names get "(Clone)" appended.
				_gameManager.MissedWoodBlock = true;
			}
			else if (gameObject.name.StartsWith("Staple"))
			{
				// Each staple that leaves the screen is counted.
				_gameManager.TotalStaples += 1;
			}
			Destroy(gameObject);
			// Destroy takes effect after the frame; a later fixed step must not count it again.
			enabled = false;
		}
	}
}
