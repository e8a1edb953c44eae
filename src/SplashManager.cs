/*
 * Holds the splash and then loads the main menu asynchronously. On iOS the main menu is loaded at
 * once.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {
	private float _timer = 2f;

	// Use this for initialization
	void Start () {
		// bypasses splash on iOS
		if (Application.platform == RuntimePlatform.IPhonePlayer) { 
			Application.LoadLevel ("mainMenu");
		} else {
			StartCoroutine ("LoadNewScene");
		}
	}

	IEnumerator LoadNewScene(){
		Application.backgroundLoadingPriority = ThreadPriority.High;
		yield return new WaitForSeconds (_timer);
		AsyncOperation async = Application.LoadLevelAsync ("mainMenu");
		
		// _timer is still 2 after the wait, so the loop runs until the load finishes and a further
		// two seconds have passed.
		while (!async.isDone || _timer > 0) {
			_timer -= Time.deltaTime;
			yield return null;
		}

		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}

}
