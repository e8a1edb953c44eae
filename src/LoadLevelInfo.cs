/*
 * Turns on the good and bad info panels that match the level name saved in PlayerPrefs, then
 * records this scene as the previous one.
 */
using UnityEngine;

public class LoadLevelInfo : MonoBehaviour
{
	public GameObject[] goodPanels;
	public GameObject[] badPanels;

	void Start()
	{
		string levelName = PlayerPrefs.GetString ("LevelName");

		// For "level3" this keeps "3", so the panels sought are "Level 3 Good Panel" and "Level 3
		// Bad Panel".
		string nameToFind = "Level " + levelName.Substring (5);
		string goodPanelName = nameToFind + " Good Panel";
		foreach (GameObject go in goodPanels) {
			if (go.name == goodPanelName) {
				go.SetActive (true);
				break;
			}
		}

		string badPanelName = nameToFind + " Bad Panel";
		foreach (GameObject go in badPanels) {
			if (go.name == badPanelName) {
				go.SetActive (true);
				break;
			}
		}
		PlayerPrefs.SetString ("PreviousSceneName", Application.loadedLevelName);
	}
}
