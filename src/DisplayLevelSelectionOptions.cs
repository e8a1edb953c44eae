using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the difficulty, level and unlock canvases, and switches each level between its buy and
/// play buttons from the stored unlock records.
/// </summary>
public class DisplayLevelSelectionOptions : MonoBehaviour
{
	public GameObject levelCanvasObject;
	public GameObject level2PlayButton;
	public GameObject level2BuyButton;
	public GameObject level3PlayButton;
	public GameObject level3BuyButton;
	public GameObject level4PlayButton;
	public GameObject level4BuyButton;
	public GameObject level5PlayButton;
	public GameObject level5BuyButton;
	public GameObject level1HelpButton;
	public GameObject level2HelpButton;
	public GameObject level3HelpButton;
	public GameObject level4HelpButton;
	public GameObject level5HelpButton;
	public GameObject allLevelsBuyButton;
	private ShowUnlockScreen showUnlockScreenObject;
	private bool onDifficultyScreen;
	public GameObject difficultyCanvasObject;
	public GameObject unlockedLevelCanvasObject;
	private AchievementController achievementController;
	public SceneLoader sceneLoader;
	private SoundManager soundManagerObject;

	public void Start()
	{
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();

		// determine which canvas to show first (depending on if the player was just there)
		if ((PlayerPrefs.GetString ("PreviousSceneName") == "gameOver" &&
			PlayerPrefs.GetString("LevelSelectionType") == "leaderboard") ||
			PlayerPrefs.GetString ("PreviousSceneName") == "levelInfo"
			)
		{
			// Coming back from levelInfo, or from gameOver in leaderboard mode, skips the
			// difficulty step.
			difficultyCanvasObject.SetActive (false);
			levelCanvasObject.SetActive (true);
		}
		else
		{
			levelCanvasObject.SetActive (false);
			difficultyCanvasObject.SetActive (true);
		}

		// Runs before the first CheckUnlocks so achievement unlocks written here are seen on that
		// check.
		SetAchievementRequirements ();
		// Must be assigned before InvokeRepeating, because CheckUnlocks reaches it through
		// HandleUnlockScreen.
		showUnlockScreenObject = GetComponent<ShowUnlockScreen> ();

		// repeatedly check for unlocks
		// NOTE: cannot put in update method, as multiple calls to
		// CheckUnlocks throws an error that the link is broken
		InvokeRepeating("CheckUnlocks", 0, 0.25f);
	}

	/**
	 * Sets the button labels, according to the number of
	 * achievements the player needs to earn to get the level unlock
	 */
	private void SetAchievementRequirements()
	{
		// Thresholds are 3, 10, 20 and 30 achievements for levels 2 to 5. With 7 earned, level 2
		// needs 0 and is unlocked, while level 3 still needs 3.
		int playerAchievementCount = achievementController.NumberOfAchievementsEarned();
		// Same fallback as in CheckUnlocks, so the ID written here matches the one compared there.
		string playerUUID = PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier);

		// level 2
		float level2Cost = 0.99f;
		int level2Achievements = Mathf.Max (0, 3 - playerAchievementCount);
		if (level2Achievements == 0) {
			string level2UnlockValue;
			// Record format is "<uuid>,Achievement"; CheckUnlocks compares only the part before
			// the first comma. It is rewritten on every visit once the threshold is met.
			level2UnlockValue = playerUUID + ",Achievement";
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_2", level2UnlockValue);
		}
		// The label in the scene must hold "%d" and "%s". Replacing consumes them, so the label is
		// filled once per scene load, e.g. "3" and "0.99 USD".
		level2BuyButton.transform.GetChild (0).GetComponent<Text> ().text = level2BuyButton.transform.GetChild (0).GetComponent<Text> ().text.Replace("%d", level2Achievements.ToString()).Replace("%s", level2Cost+" USD");

		// level 3
		float level3Cost = 0.99f;
		int level3Achievements = Mathf.Max (0, 10 - playerAchievementCount);
		if (level3Achievements == 0) {
			string level3UnlockValue;
			level3UnlockValue = playerUUID + ",Achievement";
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_3", level3UnlockValue);
		}
		level3BuyButton.transform.GetChild (0).GetComponent<Text> ().text = level3BuyButton.transform.GetChild (0).GetComponent<Text> ().text.Replace("%d", level3Achievements.ToString()).Replace("%s", level3Cost+" USD");

		// level 4
		float level4Cost = 0.99f;
		int level4Achievements = Mathf.Max (0, 20 - playerAchievementCount);
		if (level4Achievements == 0) {
			string level4UnlockValue;
			level4UnlockValue = playerUUID + ",Achievement";
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_4", level4UnlockValue);
		}
		level4BuyButton.transform.GetChild (0).GetComponent<Text> ().text = level4BuyButton.transform.GetChild (0).GetComponent<Text> ().text.Replace("%d", level4Achievements.ToString()).Replace("%s", level4Cost+" USD");

		// level 5
		float level5Cost = 0.99f;
		int level5Achievements = Mathf.Max (0, 30 - playerAchievementCount);
		if (level5Achievements == 0) {
			string level5UnlockValue;
			level5UnlockValue = playerUUID + ",Achievement";
			CyteNo.Identity.PlayerPrefs.SetString("unlock_level_5", level5UnlockValue);
		}
		level5BuyButton.transform.GetChild (0).GetComponent<Text> ().text = level5BuyButton.transform.GetChild (0).GetComponent<Text> ().text.Replace("%d", level5Achievements.ToString()).Replace("%s", level5Cost+" USD");
	}

	/**
	 * Checks if any levels are unlocked, and makes the corresponding
	 * UI changes
	 */
	public void CheckUnlocks()
	{
		// keeps track of how many levels are unlocked
		int unlockedLevelsCount = 1; // level 1 is always unlocked
		// Runs every 0.25 s, so unlock records written elsewhere show up within a quarter second;
		// every branch only sets state and can repeat safely.
		string playerUUID = PlayerPrefs.GetString ("PlayerUUID", SystemInfo.deviceUniqueIdentifier);

		// check if all the levels are unlocked
		if (CyteNo.Identity.PlayerPrefs.HasKey ("unlock_all_levels")) {
			string[] unlockString = CyteNo.Identity.PlayerPrefs.GetString("unlock_all_levels").Split(new char[] {','});
			// A record counts only when its first field equals this player's UUID; records for
			// other IDs are ignored.
			if (playerUUID == unlockString[0]) {
				// hide all the buy buttons, and show all the play buttons
				level2PlayButton.SetActive (true);
				level3PlayButton.SetActive (true);
				level4PlayButton.SetActive (true);
				level5PlayButton.SetActive (true);
				allLevelsBuyButton.SetActive (false);
				level2BuyButton.SetActive (false);
				level3BuyButton.SetActive (false);
				level4BuyButton.SetActive (false);
				level5BuyButton.SetActive (false);
				level2HelpButton.SetActive (true);
				level3HelpButton.SetActive (true);
				level4HelpButton.SetActive (true);
				level5HelpButton.SetActive (true);

				// The all-levels path does not raise unlockedLevelsCount; the count reflects only
				// per-level records.
				HandleUnlockScreen ("shownLevel2UnlockScreen");
				HandleUnlockScreen ("shownLevel3UnlockScreen");
				HandleUnlockScreen ("shownLevel4UnlockScreen");
				HandleUnlockScreen ("shownLevel5UnlockScreen");
			}
		}

		// check if level 2 is unlocked
		if (CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_2")) {
			string[] unlockString = CyteNo.Identity.PlayerPrefs.GetString("unlock_level_2").Split(new char[] {','});
			if (playerUUID == unlockString[0]) {
				// hide level 2 buy button, and show level 2 play button
				level2PlayButton.SetActive (true);
				level2BuyButton.SetActive (false);
				level2HelpButton.SetActive (true);
				HandleUnlockScreen ("shownLevel2UnlockScreen");
				unlockedLevelsCount++;
			}
		}

		// check if level 3 is unlocked
		if (CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_3")) {
			string[] unlockString = CyteNo.Identity.PlayerPrefs.GetString("unlock_level_3").Split(new char[] {','});
			if (playerUUID == unlockString[0]) {
				// hide level 3 buy button, and show level 3 play button
				level3PlayButton.SetActive (true);
				level3BuyButton.SetActive (false);
				level3HelpButton.SetActive (true);
				HandleUnlockScreen ("shownLevel3UnlockScreen");
				unlockedLevelsCount++;
			}
		}

		// check if level 4 is unlocked
		if (CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_4")) {
			string[] unlockString = CyteNo.Identity.PlayerPrefs.GetString("unlock_level_4").Split(new char[] {','});
			if (playerUUID == unlockString[0]) {
				// hide level 4 buy button, and show level 4 play button
				level4PlayButton.SetActive (true);
				level4BuyButton.SetActive (false);
				level4HelpButton.SetActive (true);
				HandleUnlockScreen ("shownLevel4UnlockScreen");
				unlockedLevelsCount++;
			}
		}

		// check if level 5 is unlocked
		if (CyteNo.Identity.PlayerPrefs.HasKey ("unlock_level_5")) {
			string[] unlockString = CyteNo.Identity.PlayerPrefs.GetString("unlock_level_5").Split(new char[] {','});
			if (playerUUID == unlockString[0]) {
				// hide level 5 buy button, and show level 5 play button
				level5PlayButton.SetActive (true);
				level5BuyButton.SetActive (false);
				level5HelpButton.SetActive (true);
				HandleUnlockScreen ("shownLevel5UnlockScreen");
				unlockedLevelsCount++;
			}
		}

		// disable the button to unlock all the levels (redundant but just to be safe!)
		if (unlockedLevelsCount >= 5) {
			allLevelsBuyButton.SetActive (false);
		}

		// hide all the level help buttons, as there will be no panel being displayed
		// (due to the unsupported players being unable to see the leaderboard)
		if (PlayerPrefs.GetString ("LevelSelectionType") == "leaderboard")
		{
			// Must stay after the unlock branches, which switch help buttons back on every tick.
			level1HelpButton.SetActive (false);
			level2HelpButton.SetActive (false);
			level3HelpButton.SetActive (false);
			level4HelpButton.SetActive (false);
			level5HelpButton.SetActive (false);
		}
	}

	/**
	 * Returns to the main menu
	 */
	public void GoToMainMenu()
	{
		Application.LoadLevel("mainMenu");
	}

	/**
	 * Navigates to the difficulty options screen
	 */
	public void GoToDifficultyOptions()
	{
		levelCanvasObject.SetActive (false);
		difficultyCanvasObject.SetActive (true);
	}


	// PlayerPrefs keys:
	// Difficulty - sets the difficulty
	// LevelName - sets the level name

	/**
	 * Chooses the passed in difficulty
	 * difficultySelected - the difficulty the player has chosen (easy/normal/hard)
	 */
	public void ChooseDifficulty(string difficultySelected)
	{
		difficultyCanvasObject.SetActive (false);
		levelCanvasObject.SetActive (true);
		PlayerPrefs.SetString("Difficulty", difficultySelected);
	}

	/**
	 * Chooses the level, and loads the corresponding level screen
	 * levelSelected - the name of the level selected by the player (level1/level2 etc.)
	 */
	public void ChooseLevel(string levelSelected)
	{
		// LoadLevelInfo and StartLevel read this name.
		PlayerPrefs.SetString ("LevelName", levelSelected);

		// if the level selection type is leaderboard, go directly to game over
		if (PlayerPrefs.GetString ("LevelSelectionType") == "leaderboard")
		{
			Application.LoadLevel("gameOver");
		}
		// check if the player has seen the level info, before going to the game
		else if (PlayerPrefs.HasKey (levelSelected + "InfoSeen")) // player has already seen the level info screen
		{
			sceneLoader.LoadLevel (levelSelected);
		}
		else // player needs to see the level info screen first
		{
			// Set before leaving, so only the first pick of a level goes through the info screen.
			PlayerPrefs.SetFloat (levelSelected + "InfoSeen", 1);
			// 0 lets StartLevel go on into the level after the info screen.
			PlayerPrefs.SetFloat ("returnToLevelSelect", 0);
			Application.LoadLevel ("levelInfo");
		}
	}

	/**
	 * Chooses the level, and loads the corresponding level info (help) screen
	 * levelSelected - the name of the level selected by the player (level1/level2 etc.)
	 */
	public void ChooseHelp(string levelSelected)
	{
		PlayerPrefs.SetString ("LevelName", levelSelected);
		// 1 makes StartLevel return to level selection instead of starting the level.
		PlayerPrefs.SetFloat ("returnToLevelSelect", 1);
		Application.LoadLevel ("levelInfo");
	}

	/**
	 * Closes the level unlock screen, and shows the normal level
	 * selection screen
	 * This function is called when the user clicks OK to
	 * confirm the level unlock
	 */
	public void CloseUnlockScreen()
	{
		unlockedLevelCanvasObject.SetActive (false);
		// Restores whichever canvas HandleUnlockScreen saw before it hid both.
		if (onDifficultyScreen) {
			difficultyCanvasObject.SetActive (true);
		} else {
			levelCanvasObject.SetActive (true);
		}
		// Re-checks at once, so a further pending unlock screen appears without waiting for the
		// next tick.
		CheckUnlocks ();
	}

	private void HandleUnlockScreen(string playerPrefUnlockName)
	{
		// check that the unlock action needs to be handled
		if(showUnlockScreenObject.NeedSwitchToUnlockedScreen(playerPrefUnlockName))
		{
			// save the displayed screen
			if (difficultyCanvasObject.activeSelf || levelCanvasObject.activeSelf)
			{
				onDifficultyScreen = difficultyCanvasObject.activeSelf;
			}
			difficultyCanvasObject.SetActive(false);
			levelCanvasObject.SetActive(false);

			// switch to the unlock screen
			showUnlockScreenObject.SwitchToUnlockedScreen (playerPrefUnlockName);
		}
	}
}
