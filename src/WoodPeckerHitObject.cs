/*
 * Destroys this object when it touches a Woodpecker-named object lying lower, so the lower one is
 * kept.
 */
using UnityEngine;

public class WoodPeckerHitObject : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D collision) {
		// Destroy above woodpeckers only
		if (collision.gameObject.name.StartsWith ("Woodpecker")) {
			if (transform.position.y > collision.gameObject.transform.position.y) {
				Destroy (gameObject);
			}
		}
	}
}
