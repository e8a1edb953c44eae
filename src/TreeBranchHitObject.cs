/*
 * Destroys this object when it touches a Branch-named object below it.
 */
using UnityEngine;

public class TreeBranchHitObject : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D collision) {
		// Destroy above branches only
		if (collision.gameObject.name.StartsWith ("Branch")) {
			// Of two touching branches, only the higher one removes itself.
			if(transform.position.y > collision.gameObject.transform.position.y)
			{
				Destroy(gameObject);
			}
		}
	}
}
