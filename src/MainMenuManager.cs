using UnityEngine;

public class MainMenuManager : MonoBehaviour {
	public GameObject optionsCanvasObject;
	
	void Start () {
		Reset ();
	}

	private void Reset()
	{
		// make sure the mouse is visible
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;

		// let the screen dim according to the device's own setting
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		PlayerPrefs.SetString ("PreviousSceneName", Application.loadedLevelName);

		GameObject musicManager = GameObject.Find ("MusicManager");
		AudioSource musicAudioSource = musicManager.GetComponent<AudioSource> ();
		// Without a stored "Music Volume" the persistent MusicManager plays at full volume 1.
		musicAudioSource.volume = PlayerPrefs.HasKey ("Music Volume") ? 
			PlayerPrefs.GetFloat ("Music Volume") : 1;
	}
}
