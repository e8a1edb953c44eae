using UnityEngine;

/// <summary>
/// Steers the player's termite: each fixed step it takes the next position from the input scheme
/// that fits the device, and stays put while the game is paused or over.
/// </summary>
public class MoveTermite : MonoBehaviour
{
    public float speed = 0.1f;

    private GameManager _gameManager;
    private UserInput userInput;

    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (_gameManager.isMobileDevice)
        {
            userInput = GetComponent<MobileUserInput>();
        }
        else
        {
            userInput = GetComponent<DesktopUserInput>();
        }
    }

    void FixedUpdate()
    {
        if (!_gameManager.IsPaused)
        {
            transform.position = userInput.getPosition(transform.position, speed);
        }
    }
}
