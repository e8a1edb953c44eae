using UnityEngine;
using System.Collections;
using System.Linq;
using System;


[Serializable]
public class Tutorial {
	public string Name;
	public string Description;
	public bool Finished;
	public bool Showing;
	public GameObject instance;
}


public class InteractiveTutorial : MonoBehaviour {

	private GameManager _gameManager;
	private GUIStyle style;

	public Font font;
	public Texture2D button;
	public Texture2D buttonDown;

	public Tutorial[] tutorials;

	private bool _done;
	private bool _timeLerp;

	private float _serialSpawnTimerReset = 2f;
	private float _serialSpawnTimer;
	private string _currentTutorialFocus;

	public void SpeedUpTime() {
		_timeLerp = true;	
	}
	
		
	void Start () {
		_gameManager = GetComponent<GameManager> ();
		style = new GUIStyle ();
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.black;
		style.fontSize = 12;
		style.wordWrap = true;
		style.font = font;
		style.padding = new RectOffset (10, 10, 0, 0);
		style.normal.background = button;
		style.active.background = buttonDown;

		// Runs the tutorial only while "TutorialComplete" is missing or 0. All tutorial spawners
		// are disabled first, then enabled one at a time.
		if (!PlayerPrefs.HasKey ("TutorialComplete") || PlayerPrefs.GetInt ("TutorialComplete") == 0) {
			PlayerPrefs.SetInt ("TutorialComplete", 0);
			ValidateTutorials ();
			StartSerialSpawning ();
		} else {
			_done = true;
		}
	}


	// Tutorial related methods
	void ValidateTutorials() {
		// if introduce same tutorial twice, the current tutorial wont be shown,
		// so this is just a check.

		System.Collections.ArrayList tutorialNames = new System.Collections.ArrayList();
		
		foreach (Tutorial tut in tutorials) {
			if (tutorialNames.Contains(tut.Name)) {
				Debug.LogError ("Duplicate tutorial names! " + tut.Name + " found more than once!");
			}
			tutorialNames.Add (tut.Name);
		}
	}


	// Shows the tutorial that froze the game as a button; clicking it dismisses the tutorial and
	// lets time speed back up, so the next tutorial can come. Hidden under the pause menu.
	void OnGUI () {
		if (_gameManager.IsPaused) {
			return;
		}
		foreach (Tutorial tut in tutorials) {
			if (tut.Showing && GUI.Button (new Rect (Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * 0.3f), tut.Description, style)) {
				tut.Showing = false;
				tut.Finished = true;
				Cursor.lockState = CursorLockMode.Locked;
				SpeedUpTime ();
			}
		}
	}


	void StartSerialSpawning() {
		foreach(Tutorial tut in tutorials) {
			_gameManager.PreventSpawningFor (tut.Name);
		}
	}


	Tutorial GetTutorialByName(string tutName) {
		return tutorials.FirstOrDefault(tut => tut.Name == tutName);
	}




	
	// Update is called once per frame
	void Update () {

		if (!_done) {
			if (Time.timeScale == 1f && !_gameManager.IsPaused) {		
				int tutScore = 0;
				foreach (Tutorial tut in tutorials) {

					if (!tut.Finished) {
						// Focuses on the current tutorial, the next one once the 2 s timer runs
						// out, or "CenterTree" at any time.
						if (_serialSpawnTimer <= 0f || _currentTutorialFocus == tut.Name || tut.Name == "CenterTree") {

							_serialSpawnTimer = _serialSpawnTimerReset;

							_currentTutorialFocus = tut.Name;
							// Spawning is re-enabled until an instance has been captured, so the
							// object keeps reappearing until the player sees it.
							if (tut.instance == null) {
								_gameManager.EnableSpawningFor (tut.Name);
							}


							GameObject obj = GameObject.Find (tut.Name);

							if (obj) {
								// The tutorial freezes the game only once the object is inside the
								// band between y = -0.1 and y = 0.6.
								if (obj.transform.position.y < 0.6f) {
									if (obj.transform.position.y > -0.1f) {
										// GAME MANAGER DOES THIS ASWELL JUST ONE MORE TIME 
										_gameManager.PreventSpawningFor (tut.Name);
										tut.instance = obj;
										tut.Showing = true;
										// Freezing time stops this loop, since it runs only at
										// timeScale 1, until SpeedUpTime ramps the time back up.
										Time.timeScale = 0;
										Cursor.lockState = CursorLockMode.None;
									}
								}
							}
						}
					} else if (tut.Finished) 
					{
						tutScore ++;
					}
				}
	
				_serialSpawnTimer -= Time.deltaTime;

				// All tutorials finished: the completion flag is saved and every spawner is turned
				// back on.
				if (tutScore == tutorials.Count()) {
					_done = true;
					PlayerPrefs.SetInt ("TutorialComplete", 1);
					foreach (Tutorial tut in tutorials) {
						_gameManager.EnableSpawningFor (tut.Name);	
					}
				}

			} else if (_timeLerp){
				// lerp the time back to 1 if the time lerp var is true.
				Time.timeScale += 0.01f;
				if (Time.timeScale > 1) {
					Time.timeScale = 1;
					_timeLerp = false;
				}
			}
		}
	}
}
