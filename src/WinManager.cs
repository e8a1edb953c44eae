/*
 * Records the current scene name and applies the saved music volume on start. It then plays a
 * "yay" sound a tenth of a second later, and GoBack loads the GameOver scene.
 */
using UnityEngine;

public class WinManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString ("PreviousSceneName", Application.loadedLevelName);
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Music Volume");
		Invoke ("PlaySound", 0.1f);
	}

	void PlaySound()
	{
		GetComponent<SoundManager> ().PlaySound ("yay", PlayerPrefs.GetFloat ("Sound Effects Volume"));
	}

	public void GoBack()
	{
		Application.LoadLevel ("GameOver");
	}

}
