using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {
	bool loadScene = false;
	
	[SerializeField]
	string scene;
	
	[SerializeField]
	private Text loadingText;

	[SerializeField]
	private Image loadingOverlay;

	void Update() {
		//Loading Text
		if (loadScene == true) {
			// Alpha ping-pongs 0 to 1 and back, a two-second cycle.
			loadingText.color = new Color (loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong (Time.time, 1));
		}
	}
	
	// The function we call from other scripts to load a scene
	public void LoadLevel(string name){
		loadScene = true;
		
		//Displays, e.g. "Loading..."
		loadingText.gameObject.SetActive (true);
		loadingOverlay.gameObject.SetActive (true);
		
		// Overwrites the scene set in the inspector.
		scene = name;
		StartCoroutine(LoadNewScene());
	}
	
	//Coroutine to load the desired scene
	IEnumerator LoadNewScene(){
		//May avoid unnecessary lag while loading the scene
		Application.backgroundLoadingPriority = ThreadPriority.High;
		//This loads the new scene
		AsyncOperation async = Application.LoadLevelAsync (scene);
		//Wait here until scene is loaded
		while (!async.isDone) {
			yield return null;
		}
		//reset loading priority
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}
}
