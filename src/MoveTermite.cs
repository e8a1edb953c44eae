using UnityEngine;

/// <summary>
/// Steers the player's termite: each fixed step it takes the next position from the input scheme
/// that fits the device, keeps inside the camera's view, and stays put while the game is paused or
/// over.
/// </summary>
public class MoveTermite : MonoBehaviour
{
    public float speed = 0.1f;

    private GameManager _gameManager;
    private UserInput userInput;
    private Vector3 _min;
    private Vector3 _max;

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

        // The camera's view, less half the termite, as the spawners work it out: orthographic size
        // is half the view's height, and in horizontal orientation width and height trade places.
        Camera gameCamera = GameObject.Find("Camera").GetComponent<Camera>();
        float halfWidth = gameCamera.orthographicSize * (_gameManager.verticalOrientation ? gameCamera.aspect : 1f);
        float halfHeight = gameCamera.orthographicSize * (_gameManager.verticalOrientation ? 1f : gameCamera.aspect);
        Vector3 halfView = new Vector3(halfWidth, halfHeight, 0) - GetComponent<SpriteRenderer>().sprite.bounds.size / 2f;
        _min = gameCamera.transform.position - halfView;
        _max = gameCamera.transform.position + halfView;
    }

    void FixedUpdate()
    {
        if (!_gameManager.IsPaused)
        {
            Vector3 next = userInput.getPosition(transform.position, speed);
            transform.position = new Vector3(Mathf.Clamp(next.x, _min.x, _max.x), Mathf.Clamp(next.y, _min.y, _max.y), next.z);
        }
    }
}
