/*
 * Base for sprites that move sideways within limits. Start computes the x range [_xMin, _xMax]
 * that the sprite's center may occupy, and subclasses set speed before calling base.Start and do
 * their moving in FixedUpdate.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {

	protected float speed;

	protected float _xMin;
	protected float _xMax;
	
	public virtual void Start () {
		//get references to components
		GameManager gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		GameObject camera = GameObject.Find ("Camera");
		Camera camera_camera = camera.GetComponent<Camera> ();

		float _xCameraBounds = 0f;

		if (gameManager.verticalOrientation) {
			// In vertical orientation the horizontal half-extent is the camera's half-width,
			// orthographicSize times aspect; otherwise orthographicSize alone, the half-height, is
			// used.
			_xCameraBounds = camera_camera.orthographicSize * camera_camera.aspect;
		} else {
			_xCameraBounds = camera_camera.orthographicSize;
		}

		
		//get sprite
		Sprite spriteObject = GetComponent<SpriteRenderer> ().sprite;
		
		//assumes camera is orthographic
		if (Application.loadedLevelName == "level1") {
			// On level1 the range is bounded by the Background2 sprite's inner edges, less the
			// bark width on each side.
			GameObject background = GameObject.Find("Background2");
			float barkWidth = 0f;
			
			Tree treeScriptObject = background.GetComponent<Tree>();
			barkWidth = treeScriptObject.BarkWidth;
			
			Sprite backgroundSprite = background.GetComponentInChildren<SpriteRenderer>().sprite;
			
			// Half the object's own width is added so its edge, not its center, stops at the bark.
			// Example: background at x=0 with width 10, bark 1 and sprite width 2 gives _xMin=-3
			// and _xMax=3.
			_xMin = background.transform.position.x - backgroundSprite.bounds.size.x / 2 + barkWidth + spriteObject.bounds.size.x / 2;
			_xMax = background.transform.position.x + backgroundSprite.bounds.size.x / 2 - barkWidth - spriteObject.bounds.size.x / 2;
		} else {
			// Elsewhere the range is the camera's visible half-extent around its x, inset by half
			// the sprite width.
			_xMin = camera.transform.position.x - _xCameraBounds + spriteObject.bounds.size.x / 2;
			_xMax = camera.transform.position.x + _xCameraBounds - spriteObject.bounds.size.x / 2;
		}
	}
		
	public virtual void FixedUpdate () {
	}
}
