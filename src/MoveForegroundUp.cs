/*
 * Does the same tile recycling as the background, but for Foreground-tagged tiles, using this
 * object's child sprite height for both the trigger height and the jump.
 */
using UnityEngine;

public class MoveForegroundUp : MonoBehaviour {
	private float _yMovePosition;
	private Sprite _backgroundSprite;

	void Start()
	{
		var camera = GameObject.Find ("Camera");
		_backgroundSprite = GetComponentInChildren<SpriteRenderer> ().sprite;
		// For example, 5 tiles of height 4 with the camera at y 2 give 2 - 4 * 2 = -6.
		_yMovePosition = camera.transform.position.y - ((_backgroundSprite.bounds.size.y) * ((GameObject.FindGameObjectsWithTag ("Foreground").Length - 1) / 2.0f));
	}

	void FixedUpdate() 
	{
		if (transform.position.y <= _yMovePosition) {
			// The new y is the top tile's y plus 0.9 heights, so a top tile at 20 with height 10
			// gives 29.
			GameObject maxYBackground = gameObject;
			
			GameObject[] backgroundObjects = GameObject.FindGameObjectsWithTag ("Foreground");
			foreach (GameObject background in backgroundObjects)
			{
				if (background.transform.position.y > maxYBackground.transform.position.y)
				{
					maxYBackground = background;
				}
			}
			
			// Overlap the topmost piece slightly to prevent seams
			transform.position = new Vector3(
				transform.position.x,
				maxYBackground.transform.position.y + _backgroundSprite.bounds.size.y - (_backgroundSprite.bounds.size.y * 0.10f),
				transform.position.z);
		}
	}
}
