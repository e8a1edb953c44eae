/*
 * Toggles pause each time the pause input fires: three or more touches on mobile, or releasing
 * Escape or pressing P elsewhere. Pausing and resuming change GameManager.IsPaused, time scale,
 * audio, cursor and screen sleep together and show or hide the menu canvases.
 */
using UnityEngine;

public class OpenPauseMenu : MonoBehaviour
{
    GameManager _gameManager;

    private bool pauseCurrentlyBeingTriggered;

	// Use this for initialization
	void Start ()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        pauseCurrentlyBeingTriggered = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        bool shouldOpenPauseMenu = false;

        if (_gameManager.isMobileDevice)
        {
            if (Input.touchCount >= 3)
            {
                // A held three-finger touch toggles only once; the flag re-arms only after the
                // touch count drops below 3.
                if (!pauseCurrentlyBeingTriggered)
                {
                    shouldOpenPauseMenu = true;
                    pauseCurrentlyBeingTriggered = true;
                }
            }
            else
            {
                pauseCurrentlyBeingTriggered = false;
            }
        }
        else
        {
            if (Input.GetKeyUp("escape") || Input.GetKeyDown("p"))
            {
                shouldOpenPauseMenu = true;
            }
        }

        if (shouldOpenPauseMenu)
        {
            if (_gameManager.IsPaused)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                _gameManager.IsPaused = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;

                _gameManager.pauseCanvasObject.SetActive(false);
                // Resuming hides both the pause and options canvases, while pausing shows only the
                // pause canvas.
                _gameManager.optionsCanvasObject.SetActive(false);
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                _gameManager.IsPaused = true;
                Time.timeScale = 0;
                AudioListener.pause = true;
                // Lets the device sleep normally while paused; play sets NeverSleep.
                Screen.sleepTimeout = SleepTimeout.SystemSetting;

                _gameManager.pauseCanvasObject.SetActive(true);
            }
        }

	}
}
