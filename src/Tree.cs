using UnityEngine;

public class Tree : MonoBehaviour {

	private float _barkWidth;

	/**
	 * Get the bark width.
	 */
	public float BarkWidth { 
		get { 
			return _barkWidth; 
		}
	}

	/**
	 * Set the bark width.
	 */
	void Awake() 
	{ 
		// The bark width is 2.7% of the sprite width, read once in Awake.
		_barkWidth = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size.x * 0.027f;
	}
}
