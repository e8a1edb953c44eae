using UnityEngine;

public class LevelSelectionManager : MonoBehaviour
{
	void Start()
	{
		Reset();
	}

	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is reset.
	/// </summary>
	private void Reset()
	{
		// make sure the mouse is visible
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		
		PlayerPrefs.SetString ("PreviousSceneName", Application.loadedLevelName);

	}
}
