using UnityEngine;

public class IncreaseTotalTime : MonoBehaviour
{
    GameManager _gameManager;

	// Use this for initialization
	void Start ()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Time stops counting while paused. Time.deltaTime is already 0 when timeScale is 0, so
        // this also covers pauses made elsewhere.
        if (!_gameManager.IsPaused) {
            _gameManager.TotalTime += Time.deltaTime;

        }
	}
}
