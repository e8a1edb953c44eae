/*
 * Shows or hides the leaderboard's previous and next buttons and turns paging clicks into
 * LeaderboardController calls. The board name is built from the stored level and difficulty.
 */
using UnityEngine;

public class ScoreListPanel : MonoBehaviour {

	public GameObject previousButton;
	public GameObject nextButton;

	public LeaderboardController leaderboardController;

	public void SetPageButtonState (int page, int nextPage) {
		if (page == 0) {
			previousButton.SetActive (false);
		} else {
			previousButton.SetActive (true);
		}
		// The next button hides when the service's next page equals the current page.
		if (page == nextPage)
		{
			nextButton.SetActive (false);
		} else {
			nextButton.SetActive (true);
		}
	}

	public void ShowNextPage () {
		string levelName = PlayerPrefs.GetString ("LevelName");
		string leaderboardName = GetLevelDisplayName (levelName);
		leaderboardController.ShowNextScoresPage(leaderboardName);
		// This uses the controller's fields as they stand right after the request; the
		// controller's score callback later sets the buttons again from the page it received.
		SetPageButtonState (leaderboardController.page, leaderboardController.nextPage);
	}

	public void ShowPreviousPage () {
		string levelName = PlayerPrefs.GetString ("LevelName");
		string leaderboardName = GetLevelDisplayName (levelName);
		leaderboardController.ShowPreviousScoresPage(leaderboardName);
		SetPageButtonState (leaderboardController.page, leaderboardController.nextPage);
	}

	public static string GetLevelDisplayName (string levelName) {
		string displayName = string.Empty;
		switch (levelName) {
		case "level1":
			displayName = "Tree";
			break;
		case "level2":
			displayName = "Office";
			break;
		case "level3":
			displayName = "Toy Room";
			break;
		case "level4":
			displayName = "Floorboards";
			break;
		case "level5":
			displayName = "Nightmare";
			break;
		}
		// For example, "level3" with difficulty "Hard" gives "Toy Room - Hard"; an unknown level
		// leaves the name empty, giving " - Hard".
		return displayName + " - " + PlayerPrefs.GetString ("Difficulty");
	}
}
