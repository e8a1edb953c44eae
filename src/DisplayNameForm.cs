/*
 * Loads the current display name into the input on Start, can replace it with a random name, and
 * saves it through the PlayerController. That controller is found by object name.
 */
using UnityEngine;
using UnityEngine.UI;
using CyteNo.Identity;

public class DisplayNameForm : MonoBehaviour
{
    public InputField displayNameInput;

    private PlayerController playerController;

    void Start()
    {
        // Requires an active object named PlayerController with that component in the scene.
        playerController = GameObject.Find("PlayerController").GetComponent<PlayerController>();
        SetCurrentName();
    }

    private void SetCurrentName()
    {
        displayNameInput.text = playerController.GetDisplayName();
    }

    public void RandomName()
    {
        this.displayNameInput.text = RandomNameGenerator.RandomName();
    }

    public void SaveName()
    {
        // Passes the input text exactly as typed. No trimming or checking happens here.
        playerController.SetDisplayName(displayNameInput.text);
    }
}
