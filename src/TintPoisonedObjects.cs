/*
 * Each frame tints the sprite with poisonTintColor while the GameManager reports poisoning, and
 * sets it back to white otherwise, so the tint clears as soon as the poison ends.
 */
using UnityEngine;

public class TintPoisonedObjects : MonoBehaviour {
	public Color poisonTintColor;

	private GameManager _gameManager;
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
		_gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();

		// Uses the first SpriteRenderer found among the children when the object has none of its
		// own.
		if (spriteRenderer == null) {
			spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_gameManager.Poisoned) {
			spriteRenderer.color = poisonTintColor;
		} else {
			spriteRenderer.color = Color.white;
		}
	}
}
