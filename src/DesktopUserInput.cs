using UnityEngine;

public class DesktopUserInput : UserInput {
	private GameManager _gameManager;

	void Start() {
		_gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	public override Vector3 getPosition(Vector3 position, float speed) {
    	// just 1/3 of the original sensitivity since touch is still the default input scheme
    	speed *= _gameManager.controlSensitivity * 0.1667f;

    	if (_gameManager.verticalOrientation) {
    		return position + new Vector3(speed * Input.GetAxis("Mouse X"), speed * Input.GetAxis("Mouse Y"), 0);
    	} else {
    		// Sideways orientation turns the mouse axes a quarter turn: mouse Y drives negative x,
    		// mouse X drives y.
    		return position + new Vector3(speed * -Input.GetAxis("Mouse Y"), speed * Input.GetAxis("Mouse X"), 0);
    	}
	}
}
