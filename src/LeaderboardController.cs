/*
 * Fetches one 50-entry page of a leaderboard from LeaderboardService, rebuilds the scroll view's
 * rows from it and scrolls to a target rank. It can also submit the current player's score and
 * then open the page holding that rank. The paging state lives in page and nextPage, which
 * ScoreListPanel reads to toggle its buttons. Start must create the service before any call.
 */
using UnityEngine;
using CyteNo.Identity;
using UnityEngine.UI;
using System.Collections.Generic;

public class LeaderboardController : MonoBehaviour {

	public GameObject ScoreList;
	public GameObject ErrorMessage;
	public GameObject NoScoresMessage;
	public GameObject ScorePanel;
	public int page;
	public int nextPage;
	private LeaderboardService leaderboardService;
	public GameObject placeholderPrefab;

	void Start ()
	{
		leaderboardService = new LeaderboardService ();
	}

	public void ShowScoreList (string leaderboardName, int rank)
	{
		// Ranks here count from 0, so rank 120 gives page 2, which holds zero-based ranks 100 to
		// 149.
		page = rank / 50;
		leaderboardService.GetScoresByLeaderboardName (leaderboardName, page, delegate (int nextPage, List<Score> scores) {
			ErrorMessage.SetActive (false);
			this.nextPage = nextPage;
			ScoreListPanel scorePanels = ScoreList.GetComponent<ScoreListPanel> ();
			scorePanels.leaderboardController = this;
			Transform content = ScoreList.transform.FindChild ("Viewport/Content");
			// Unity defers Destroy to the end of the frame, so childCount stays fixed and indexing
			// by k reaches every old row.
			for (int k = 0; k < content.childCount; ++k)
			{
				Destroy (content.GetChild (k).gameObject);
			}

			if (scores.Count == 0) {
				NoScoresMessage.SetActive (true);
			} else {
				NoScoresMessage.SetActive (false);
			}

			// Row height scales with screen height; on a 1000-pixel screen it is 120 × 2 = 240.
			float panelHeight = 60 * 2 * (Screen.height / 500.0f);
			
			scores.Sort (delegate(Score scoreA, Score scoreB) {
				return scoreA.Rank.CompareTo(scoreB.Rank);
			});

			float currentY = 0; 
			// currentY drops by two row heights per score. Each row's offsetMax takes the value
			// after the first drop, and the content height set below comes to one row height per
			// score. For example, 3 rows of 240 end at currentY −1440, giving a height of 720.
			foreach (Score score in scores) {
				GameObject clone = Instantiate(ScorePanel);
				ScorePanel scorePanel = clone.GetComponent<ScorePanel> ();
				scorePanel.UpdateValues(score);
				// If the current player is on this page, the scroll target becomes their
				// zero-based rank instead of the requested one.
				if(score.Player.ID == ApiPlayerRepository.Current.ID) {
					rank = score.Rank - 1;
				}
				RectTransform panelRectTransform = clone.GetComponent<RectTransform>();
				panelRectTransform.SetParent (content);
				panelRectTransform.SetAsFirstSibling();
				currentY -= panelHeight;
				panelRectTransform.offsetMin = new Vector2(0.0f, 0.0f);
				panelRectTransform.offsetMax = new Vector2(0.0f, currentY);
				panelRectTransform.sizeDelta = new Vector2(0.0f, panelHeight);
				panelRectTransform.localScale = new Vector3 (1, 1, 1);
				currentY -= panelHeight;
			}

			content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0.0f, -1.0f * currentY / 2.0f);

			// Scrolls by row height times the target's position within the page; for example, rank
			// 120 on page 2 moves 20 rows.
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, panelHeight * (rank - page * 50));
			scorePanels.SetPageButtonState (page, this.nextPage);
		}, delegate (string data) {
			ErrorMessage.SetActive (true);
		});
	}

	public void ShowNextScoresPage (string leaderboardName) {
		// Passing nextPage × 50 makes ShowScoreList compute page = nextPage.
		ShowScoreList (leaderboardName, nextPage * 50);
	}

	public void ShowPreviousScoresPage (string leaderboardName) {
		ShowScoreList (leaderboardName, (page - 1) * 50);
	}

	public delegate void GetScoresCallback (int nextPage, List<Score> scores);
	public delegate void SubmitScoreCallback (int rank);
	public delegate void ErrorCallback (string data);

	public void SubmitScore(string leaderboardName, float value, SubmitScoreCallback callback) {
		Player player = ApiPlayerRepository.Current;
		Score score = new Score (leaderboardName, player, 0, value, System.DateTime.Now);

		leaderboardService.SubmitScore (score, delegate(int rank)
		                                {
			callback (rank);
			// After submitting, the board opens on the page holding the new rank; ranks start at
			// 1 and ShowScoreList counts from 0.
			ShowScoreList (score.Leaderboard, rank - 1);
		});
	}
}
