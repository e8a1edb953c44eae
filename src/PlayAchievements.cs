/*
 * Grants play-count achievements from totals kept in PlayerPrefs. The checks run at most once per
 * component, because checkedPlayProgress latches on the first call.
 */
using UnityEngine;
using CyteNo.Identity;
using PlayerPrefs = UnityEngine.PlayerPrefs;

public class PlayAchievements : MonoBehaviour {

	private AchievementController achievementController;
	private bool checkedPlayProgress;
	
	void Start () {
		achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
	}

	public void CheckAchievements () {
		if (!checkedPlayProgress) {
			checkedPlayProgress = true;
			if (PlayerPrefs.GetInt ("Total Plays", 0) >= 1) {
				achievementController.SetProgressToAchievement ("Everyone gets a ribbon", 1);
			}
			// Needs at least one recorded play on each of Normal, Hard and Insane; a missing key
			// reads as 0.
			if (PlayerPrefs.GetInt ("Total Normal Plays", 0) >= 1 && PlayerPrefs.GetInt ("Total Hard Plays", 0) >= 1 && PlayerPrefs.GetInt ("Total Insane Plays", 0) >= 1) {
				achievementController.SetProgressToAchievement ("Change of pace", 1);
			}
		}
	}
}
