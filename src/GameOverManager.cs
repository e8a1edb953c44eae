using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-over screen: shows the run handed over in PlayerPrefs ("Score", "Time", "LevelName"),
/// submits a played run to its level's leaderboard and shows the rank it got; in leaderboard mode
/// it shows the board from its first page.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public Text scoreText;
	public Text timeText;
	public Text rankText;

	void Start ()
	{
		PlayerPrefs.SetString ("PreviousSceneName", Application.loadedLevelName);
		LeaderboardController leaderboardController = GetComponent<LeaderboardController> ();
		string leaderboardName = ScoreListPanel.GetLevelDisplayName (PlayerPrefs.GetString ("LevelName"));
		bool playedRun = PlayerPrefs.GetString ("LevelSelectionType") == "game";
		if (playedRun) {
			scoreText.text = "Score: " + PlayerPrefs.GetInt ("Score");
			timeText.text = "Time: " + PlayerPrefs.GetFloat ("Time").ToString ("F2");
		}

		// With no signed-in player the server was not reachable at start.
		if (CyteNo.Identity.ApiPlayerRepository.Current == null) {
			leaderboardController.ErrorMessage.SetActive (true);
		} else if (playedRun) {
			leaderboardController.SubmitScore (leaderboardName, PlayerPrefs.GetInt ("Score"), delegate (int rank) {
				rankText.text = "Rank: " + rank;
			});
		} else {
			leaderboardController.ShowScoreList (leaderboardName, 0);
		}
	}
}
