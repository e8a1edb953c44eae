using UnityEngine;

public class DisplayMainMenu : MonoBehaviour {

	private MainMenuManager mainMenuManagerScript;

	public void Start()
	{
		Cursor.lockState = CursorLockMode.None;
		mainMenuManagerScript = GetComponent<MainMenuManager>();

		// if the player is not on mobile, we do not need to ask for controls
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
			GameObject.Find("StartTouchButton").SetActive(false);
			GameObject.Find("StartTiltButton").SetActive(false);
		} else {
			// if the player is on mobile, ask for controls instead
			GameObject.Find("StartButton").SetActive(false);
		}
	}

	/**
	 * Sets the touch controls as the default (no tilt controls)
	 */
	public void SetTouchControls()
	{
		PlayerPrefs.SetString ("Control Scheme", "Touch Controls");
	}

	/**
	 * Sets the tilt controls and allows touch controls
	 */
	public void SetTiltControls()
	{
		PlayerPrefs.SetString ("Control Scheme", "Tilt Controls");
	}

	/**
	 * Takes users to view the available levels (to play)
	 */
	public void StartGame()
	{
		// Level selection, ChooseLevel and MusicManager read this to choose between play and
		// leaderboard behaviour.
		PlayerPrefs.SetString("LevelSelectionType", "game");
		Application.LoadLevel("levelSelection");
	}

	/**
	 * Takes users to view the available levels (to see leaderboard)
	 */
	public void ShowLeaderboard()
	{
		PlayerPrefs.SetString("LevelSelectionType", "leaderboard");
		Application.LoadLevel("levelSelection");
	}
	
	/**
	 * Takes uers to view the achievements available
	 */
	public void ShowAchievements()
	{
		Application.LoadLevel("achievements");
	}

	/**
	 * Takes users to view the credits screen
	 */
	public void ShowCredits()
	{
		Application.LoadLevel("credits");
	}

	public void ShowOptions()
	{
		// The canvas belongs to MainMenuManager on the same object.
		mainMenuManagerScript.optionsCanvasObject.SetActive (true);
	}
}
