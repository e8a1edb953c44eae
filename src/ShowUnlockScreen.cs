using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the unlocked-level canvas once for each newly unlocked level, recording each as shown in
/// a PlayerPrefs flag named after it (e.g. "shownLevel2UnlockScreen").
/// </summary>
public class ShowUnlockScreen : MonoBehaviour
{
	public GameObject unlockedLevelCanvasObject;
	public Text unlockedLevelText;

	public bool NeedSwitchToUnlockedScreen(string playerPrefUnlockName)
	{
		return PlayerPrefs.GetInt (playerPrefUnlockName) == 0 && !unlockedLevelCanvasObject.activeSelf;
	}

	public void SwitchToUnlockedScreen(string playerPrefUnlockName)
	{
		PlayerPrefs.SetInt (playerPrefUnlockName, 1);
		// "shownLevel2UnlockScreen" names level 2.
		unlockedLevelText.text = "Level " + playerPrefUnlockName.Substring ("shownLevel".Length, 1) + " unlocked!";
		unlockedLevelCanvasObject.SetActive (true);
	}
}
