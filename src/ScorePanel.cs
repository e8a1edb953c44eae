/*
 * Fills one leaderboard row from a Score by finding its child widgets by name and writing rank,
 * name, value and date. For the top three it swaps the rank number for a medal sprite, and it
 * tints the row when it belongs to the current player.
 */
using UnityEngine;
using UnityEngine.UI;
using CyteNo.Identity;

public class ScorePanel : MonoBehaviour {

	public Sprite firstPlace;
	public Sprite secondPlace;
	public Sprite thirdPlace;

	public Color playerColor;
	
	private Image background;
	private Image rankImage;
	private Text rank;
	private Text playerName;
	private Text value;
	private Text timestamp;
	
	public void UpdateValues (Score score) {
		background = GetComponent<Image> ();
		// Children are matched by exact name on every call; a field whose child is not found keeps
		// its earlier value.
		for (int i = 0; i < transform.childCount; ++i) {
			GameObject child = transform.GetChild (i).gameObject;
			if("Rank Image" == child.name) {
				rankImage = child.GetComponent<Image>();
			} else if("Rank" == child.name) {
				rank = child.GetComponent<Text>();
			} else if("Player Name" == child.name) {
				playerName = child.GetComponent<Text>();
			} else if("Value" == child.name) {
				value = child.GetComponent<Text>();
			} else if("Timestamp" == child.name) {
				timestamp = child.GetComponent<Text>();
			}
		}
		rank.text = score.Rank.ToString ();
		playerName.text = score.Player.DisplayName;
		// "N0" gives group separators and no decimals; for example, 12345.6 shows as "12,346" in
		// an English culture.
		value.text = score.Value.ToString ("N0");
		timestamp.text = score.Created.ToShortDateString ();
		if (score.Rank == 1) {
			rankImage.sprite = firstPlace;
			rank.text = string.Empty;
		} else if (score.Rank == 2) {
			rankImage.sprite = secondPlace;
			rank.text = string.Empty;
		} else if (score.Rank == 3) {
			rankImage.sprite = thirdPlace;
			rank.text = string.Empty;
		} else {
			// From rank 4 on, the number stays and the medal image is hidden.
			rankImage.enabled = false;
		}
		if (score.Player.ID == ApiPlayerRepository.Current.ID) {
			background.color = playerColor;
		}
	}
}
