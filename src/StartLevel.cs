/*
 * Leaves the info screen either back to level selection or into the saved level through
 * SceneLoader.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour
{
	private SceneLoader sceneLoader;

	void Start()
	{
		sceneLoader = GameObject.Find ("SceneLoader").GetComponent<SceneLoader> ();
	}

	public void startLevel()
	{
		// ChooseHelp sets this to 1 and ChooseLevel sets it to 0.
		if (PlayerPrefs.GetFloat("returnToLevelSelect") == 1)
		{
			Application.LoadLevel ("levelSelection");
		}
		else
		{
			// load the level selected by the player
			string levelName = PlayerPrefs.GetString ("LevelName");
			sceneLoader.LoadLevel(levelName);
		}
	}
}
