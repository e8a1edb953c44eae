using UnityEngine;

/// <summary>
/// Removes an enemy termite once it moves far outside the view and keeps the manager's live count
/// in step.
/// </summary>
public class DestroyEnemyTermites : MonoBehaviour {

    public float _yLowDestroyPosition;
    public float _yHighDestroyPosition;
    private GameManager _gameManager;

    // Use this for initialization
    void Start ()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Camera cameraObjectToChecl = GameObject.Find("Camera").GetComponent<Camera>();
        float screenRatio = 0f;
        if (_gameManager.verticalOrientation)
        {
            screenRatio = cameraObjectToChecl.orthographicSize;
        }
        else
        {
            screenRatio = cameraObjectToChecl.orthographicSize * cameraObjectToChecl.aspect;
        }
        // The limits are 2.5 half-extents beyond the camera centre. With a half-extent of 5 that
        // is ±12.5, leaving room to spawn and enter off-screen.
        _yLowDestroyPosition = cameraObjectToChecl.transform.position.y - screenRatio * 2.5f;
        _yHighDestroyPosition = cameraObjectToChecl.transform.position.y + screenRatio * 2.5f;
    }
	
	void FixedUpdate ()
    {
        if (transform.position.y <= _yLowDestroyPosition || transform.position.y >= _yHighDestroyPosition)
        {
            // Destroy takes effect after the frame, so the count is still decremented, and this
            // script is disabled so a later fixed step of the same frame does not count it again.
            Destroy(gameObject);
            enabled = false;
            _gameManager.EnemyTermiteAmount--;
        }
	}
}
