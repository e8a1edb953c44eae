using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options panel shared by the main menu and in-game pause; several references stay null in the
/// main menu.
/// </summary>
public class OptionsCanvas : MonoBehaviour {
	private GameManager _gameManager;
	private AudioSource soundEffectsAudioSource;
	private AudioSource musicAudioSource;
	private Slider controlSensitivitySliderScript;
	private Text controlSchemeTextScript;
	private Slider musicVolumeSliderScript;
	private Slider soundEffectsSliderScript;

	public GameObject ControlSchemeLabel;
	public GameObject ControlSchemeButton;
	public GameObject restorePurchasesButton;

	// Use this for initialization
	void Awake () {
		//check what scene is loaded
		if (Application.loadedLevelName != "mainMenu") { //this is in game
			// Only in game are _gameManager, soundEffectsAudioSource and controlSchemeTextScript
			// assigned; the setters below check the scene before using them.
			restorePurchasesButton.SetActive(false);

			//get references to necessary components and GameObjects
			_gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
			soundEffectsAudioSource = GameObject.Find("Sound Effects Audio Source").GetComponent<AudioSource>();
			controlSchemeTextScript = GameObject.Find ("Control Scheme Button/Text").GetComponent<Text> ();
			// Falls back to touch controls when no scheme has been saved.
			controlSchemeTextScript.text = PlayerPrefs.HasKey ("Control Scheme") ? PlayerPrefs.GetString ("Control Scheme") : "Touch Controls";

		} else { //this is the main menu
			ControlSchemeLabel.SetActive(false);
			ControlSchemeButton.SetActive(false);
		}

		//get references for frequently modified components
		musicAudioSource = GameObject.Find("MusicManager").GetComponent<AudioSource>();
		controlSensitivitySliderScript = GameObject.Find("Control Sensitivity Slider").GetComponent<Slider>();
		musicVolumeSliderScript = GameObject.Find("Music Volume Slider").GetComponent<Slider>();
		soundEffectsSliderScript = GameObject.Find("Sound Effects Volume Slider").GetComponent<Slider>();


		// Listeners are added before the saved values are applied, so applying them re-runs the
		// setters, saving prefs and pushing values to the game.
		controlSensitivitySliderScript.onValueChanged.AddListener (SetControlSensitivity);
		musicVolumeSliderScript.onValueChanged.AddListener (SetMusicVolume);
		soundEffectsSliderScript.onValueChanged.AddListener (SetSoundEffectsVolume);

		//sets values if the player has already set values
		controlSensitivitySliderScript.value = PlayerPrefs.HasKey ("Control Sensitivity") ? PlayerPrefs.GetFloat ("Control Sensitivity") : 6f;
		musicVolumeSliderScript.value = PlayerPrefs.HasKey ("Music Volume") ? PlayerPrefs.GetFloat ("Music Volume") : 1f;
		soundEffectsSliderScript.value = PlayerPrefs.HasKey ("Sound Effects Volume") ? PlayerPrefs.GetFloat ("Sound Effects Volume") : 1f;
	}
	
	public void CloseOptions() {
		//make sure the right menu comes back up
		if (Application.loadedLevelName != "mainMenu") {
			// In game the options panel is opened from the pause panel, so closing returns there.
			_gameManager.pauseCanvasObject.SetActive(true);
		}

		//close
		gameObject.SetActive (false);
	}

	public void SetControlSensitivity(float value) {
		//set the player preference
		PlayerPrefs.SetFloat ("Control Sensitivity", value);
		
		//set the scripts
		if (Application.loadedLevelName != "mainMenu") {
			_gameManager.controlSensitivity = value;
		}
	}

	public void ChangeControlScheme() {
		//determine the new control scheme
		if (controlSchemeTextScript.text == "Touch Controls") {
			PlayerPrefs.SetString ("Control Scheme", "Tilt Controls");
			controlSchemeTextScript.text = PlayerPrefs.GetString ("Control Scheme");
		} else {
			PlayerPrefs.SetString ("Control Scheme", "Touch Controls");
			controlSchemeTextScript.text = PlayerPrefs.GetString ("Control Scheme");
		}

		//set the scripts
		if (Application.loadedLevelName != "mainMenu") {
			_gameManager.controlScheme = PlayerPrefs.GetString ("Control Scheme");
		}
	}
	
	public void SetMusicVolume(float value) {
		//set the player preference
		PlayerPrefs.SetFloat ("Music Volume", value);
		
		//set the scripts
		musicAudioSource.volume = value;
	}
	
	public void SetSoundEffectsVolume(float value) {
		//set the player preference
		PlayerPrefs.SetFloat ("Sound Effects Volume", value);
		
		//set the scripts
		if (Application.loadedLevelName != "mainMenu") {
			// The sound-effects source exists only in game; the main menu only stores the
			// preference.
			soundEffectsAudioSource.volume = value;
		}
	}
}
