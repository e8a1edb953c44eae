/*
 * Loads the inspector-set Achievements list into the scene's AchievementController on wake. In the
 * "achievements" scene it also shows the list, hides three navigation buttons when the player
 * arrived from the main menu, and writes an earned/total count; the public methods each switch to
 * a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CyteNo.Identity;
using PlayerPrefs = UnityEngine.PlayerPrefs;

public class AchievementManager : MonoBehaviour {

	public List<Achievement> Achievements;

	private AchievementController achievementController;
	
	void Awake ()
	{
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
		achievementController.InitializeAchievements (Achievements);
		if(Application.loadedLevelName == "achievements") {
			achievementController.ShowAchievementList ();
			// PreviousSceneName has to be read here, before the next step overwrites it with the
			// current scene name.
			if(PlayerPrefs.GetString("PreviousSceneName") == "mainMenu") {
				GameObject.Find("Back Button").SetActive(false);
				GameObject.Find("Select Level Button").SetActive(false);
				GameObject.Find("Restart Button").SetActive(false);
			}
			PlayerPrefs.SetString("PreviousSceneName", Application.loadedLevelName);
			// Shows earned over total; for example, 4 of 25 earned gives "4/25".
			string progress = achievementController.NumberOfAchievementsEarned().ToString() + "/" +
				achievementController.NumberOfAchievements().ToString();
			GameObject.Find("Canvas/Progress Panel/Progress").GetComponent<Text>().text = progress;
		}
	}
	
	public void MainMenu () {
		Application.LoadLevel ("mainMenu");
	}
	
	public void ShowLevelSelection () {
		Application.LoadLevel ("levelSelection");
	}
	
	public void RestartLevel () {
		// Reloads the scene name last stored under "LevelName"; if that key is unset, PlayerPrefs
		// returns an empty string.
		Application.LoadLevel (PlayerPrefs.GetString ("LevelName"));
	}
	
	public void ShowGameOverScreen () {
		Application.LoadLevel ("gameOver");
	}
}
