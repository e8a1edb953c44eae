using UnityEngine;

public class Mouse : MonoBehaviour
{
	public string spawnSide;

	// instance variables for diffculty
	private GameManager _gameManager;

	void Awake ()
	{
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		// Only with 45 or fewer TotalTime and a difficulty of exactly "Normal"; the comparison is
		// case-sensitive.
		if (_gameManager.TotalTime <= 45 && PlayerPrefs.GetString("Difficulty") == "Normal") 
		{
			// set the spawn location for mice only
			// for difficulty level of normal, half way through,
			// mice will start spawning above the player
			// to increase the difficulty level and get players to
			// instead of rotate left and right, rotate 360 degrees in one direction
			// NOTE: works particularly well for 180 degree machines

			// 50/50 odds of the mouse spawning below or above the player
			int spawnSideNumber = Random.Range (1, 3);
			switch (spawnSideNumber)
			{
			case 1:
				spawnSide = "down";
				break;
			case 2:
				spawnSide = "up";
				break;
			}
		} else {
			spawnSide = "up";
		}
	}

	void FixedUpdate()
	{
		// mice shake the screen
		_gameManager.MouseShakeScreen = true;
	}
}
