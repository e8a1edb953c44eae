/*
 * Handles the pause menu's buttons. Resuming relocks the cursor and restores time scale, audio and
 * screen sleep. Leaving or restarting first commits achievement progress. Restart counts down a
 * stored level counter and, when it runs out, shows a video ad and reloads the level from the ad
 * callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PauseCanvas : MonoBehaviour {
	private GameManager _gameManager;
	private AchievementController achievementController;

	public void Start() {
		//get references to necessary components
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController> ();
	}

	/*
	 * Resume button is pressed
	 */
	public void UnpauseGame() {
		//un-display canvas
		_gameManager.pauseCanvasObject.SetActive(false);
		
		//unpause game
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		_gameManager.IsPaused = false;
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void GoToMainMenu() {
		achievementController.CommitAchievementProgress();
		// Time scale and audio pause are global, so they are reset before the menu loads or the
		// menu would start frozen and silent.
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		Application.LoadLevel("mainMenu");
	}

	public void OpenOptions() {
		//GameObjects
		_gameManager.optionsCanvasObject.SetActive (true);
		_gameManager.pauseCanvasObject.SetActive (false);
	}

	/*
	 * Restart level button is pressed
	 */
	public void RestartLevel() {
		achievementController.CommitAchievementProgress();

		//reload level
		if (!CyteNo.Identity.PlayerPrefs.HasKey ("no_ads") && Advertisement.isSupported) {
			// The counter defaults to 4 and drops by one per restart. Starting fresh, restarts
			// leave 3, 2, 1 and 0, and the fifth restart shows the ad and resets the counter. If
			// the ad isn't ready at 0, the counter keeps falling below zero and stays eligible.
			int numberLevelsBeforeAd = PlayerPrefs.GetInt("Show Ad Countdown", 4);
			if (numberLevelsBeforeAd <= 0 && Advertisement.IsReady("video")) {
				var options = new ShowOptions { resultCallback = ShowAdCallback };
				Advertisement.Show("video", options);
				// The cursor is freed while the ad plays. The level is reloaded in ShowAdCallback,
				// not here.
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				PlayerPrefs.SetInt("Show Ad Countdown", 4);
			} else {
				PlayerPrefs.SetInt("Show Ad Countdown", numberLevelsBeforeAd - 1);
				AudioListener.pause = false;
				Application.LoadLevel(Application.loadedLevelName);
			}
		} else {
			AudioListener.pause = false;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	/// <summary>
	/// Runs whatever the ad's result, resetting pause state before the reload.
	/// </summary>
	private void ShowAdCallback(ShowResult result) {
		UnpauseGame();
		Application.LoadLevel(Application.loadedLevelName);
	}
}
