using UnityEngine;

public class TreeBackgroundObject : MonoBehaviour {

	// Side of the screen the object is placed on ("left" or "right")
	public string spawnSide;
}
