using UnityEngine;

public class DisplayCredits : MonoBehaviour
{

    /// <summary>
    /// Loads the main menu.
    /// </summary>
    public void ShowMainMenu ()
    {
        // The scene is loaded by name, so "mainMenu" must be in the build's scene list.
        Application.LoadLevel ("mainMenu");
    }

}
