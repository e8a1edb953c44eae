using UnityEngine;

/// <summary>
/// Base spawner. Subclasses must set objectPrefab before this Start runs, since it reads the
/// prefab's tag.
/// </summary>
public class CreateObjects : MonoBehaviour {
	
	// object to spawn
	protected GameObject objectPrefab;

	// this is used to determine how wide the object is
	public GameObject objectSpritePrefab;

	// used to access class variables
	protected GameManager _gameManager;
	protected SoundManager _soundManager;

	// determines where the objects will randomly spawn in the x axis
	// NOTE: inclusive of both end points
	protected float _xMin;
	protected float _xMax;

	// determines where the start position of objects will be in the y axis
	protected float _yHighStartPosition;
	protected float _yLowStartPosition;

	// NOTE: default rates for each object type are available in unity editor
	public int defaultObjectGenerationOdds;

	// default and current object rates
	public int objectGenerationOdds;

	// used to determine which sound effect needs to be played when the 
	// object appears
	protected string soundEffectTitle;

	// used to determine if we need to delay
	// the spawn of the object for easier use
	public float objectNoSpawningTimer;
	public float defaultObjectNoSpawningTimer;

	// used to determine if this should be used to determine
	// if an enemy is hit
	public bool isEnemy;

	// used to determine if objects can spawn
	protected bool _spawningEnabled = true;
	
	// used to determine if the object needs to be rotated when playing in horizontal orientation
	public bool rotateObjectForHorizontal = true;

	public bool SpawningEnabled
	{
		get { return _spawningEnabled; }
		set { _spawningEnabled = value; }
	}

	// Use this for initialization
	public virtual void Start ()
	{
		// get all the objects we need access to
		_gameManager = GetComponent<GameManager>();
		_soundManager = GetComponent<SoundManager>();
		GameObject camera = GameObject.Find("Camera"); // Camera used
		Camera cameraComponent = camera.GetComponent<Camera> ();
		Sprite objectSprite = objectSpritePrefab.GetComponent<SpriteRenderer> ().sprite;

		// get the width the camera is displaying vertically and horizontally 
		// relying on the orientation of the device
		float halfCameraWidthUnit = 0f;
		float halfCameraHeightUnit = 0f;
		// this determines the width of the object that we are spawning
		float objectWidth = 0f;
		// adjustment to fit screens
		if (_gameManager.verticalOrientation) 
		{
			// In horizontal orientation the screen axes swap and objects are rotated 90°, so the
			// sprite's y size serves as its width.
			halfCameraWidthUnit = cameraComponent.orthographicSize * cameraComponent.aspect;
			halfCameraHeightUnit = cameraComponent.orthographicSize;
			objectWidth = objectSprite.bounds.size.x;
		} 
		else 
		{
			halfCameraWidthUnit = cameraComponent.orthographicSize;
			halfCameraHeightUnit = cameraComponent.orthographicSize * cameraComponent.aspect;
			objectWidth = objectSprite.bounds.size.y;
		}

		// if we are running level 1, there are troughs, so modify the
		// x range in which the objects can spawn
		if (Application.loadedLevelName == "level1") 
		{
			GameObject treeGameObject = GameObject.Find("Background2");
			float barkWidth = 0f;
			
			// get the width of the bark
			Tree treeScript = treeGameObject.GetComponent<Tree>();
			barkWidth = treeScript.BarkWidth;

			// get the object sprite, and determine how large it is
			// NOTE: minus width of trough and width of half the object
			Sprite treeSprite = treeGameObject.GetComponentInChildren<SpriteRenderer>().sprite;
			// Keeps objects between the bark edges. Tree at x 0, width 10, bark 1, object 0.5
			// gives xMin -3.75 and xMax 3.75.
			_xMin = treeGameObject.transform.position.x - treeSprite.bounds.size.x/2 
				+ barkWidth + objectWidth/2;
			_xMax = treeGameObject.transform.position.x + treeSprite.bounds.size.x/2
				- barkWidth - objectWidth/2;
		} 
		else // there are no troughs, so we can spawn objects from edge to edge of the camera's screen
		{
			// NOTE: divided by 2, because the transform
			// is computed in the center of the sprite
			// NOTE: left minus, right add
			_xMin = camera.transform.position.x - halfCameraWidthUnit + objectWidth/2;
			_xMax = camera.transform.position.x + halfCameraWidthUnit - objectWidth/2;
		}
		
		// NOTE: times 2 since the camera is in the center
		_yHighStartPosition = camera.transform.position.y + halfCameraHeightUnit*2;
		_yLowStartPosition = camera.transform.position.y - halfCameraHeightUnit*2;

		// set the type of object this is
		isEnemy = objectPrefab.tag == "Enemy" ? true : false;

		Reset ();
	}

	virtual public void Reset()
	{
		// set objects to defaults
		objectGenerationOdds = defaultObjectGenerationOdds;
	}
	
	// Update is called once per frame
	// Used to ensure that objects can be spawned fixed
	public virtual void FixedUpdate () 
	{
		// only spawn fruit if we can spawn
		if (_spawningEnabled)
		{
			// spawn the object on a timer
			if (objectNoSpawningTimer <= 0) 
			{
				// the object is randomly generated at the generation rate we have defined
				if (Random.Range(1,objectGenerationOdds) == 1) 
				{
					GameObject newObject = null;
					
					// render the explosion mark if we need to
					if (isEnemy && _gameManager.EnemiesBeingBlownUp)
					{
						newObject = (GameObject) Instantiate(_gameManager.explosionMarkPrefab, new Vector3(
							Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
					}
					else // render an object
					{
						newObject = (GameObject) Instantiate(objectPrefab, new Vector3(
							Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);
						
						if (soundEffectTitle != null)
						{
							_soundManager.PlaySound(soundEffectTitle, 1);
						}
					}

					// adjust rotations if need be
					if (!_gameManager.verticalOrientation && rotateObjectForHorizontal)
					{
						// only rotate when in horizontal orientation
						newObject.transform.Rotate(0f,0f,90.0f);
					}
					else
					{
						// reset the rotation
						newObject.transform.rotation = Quaternion.identity;
					}

					// reset the object rate to default
					float objectGenerationOddsFloat = defaultObjectGenerationOdds;
					// Odds and the no-spawn timer return to defaults after every spawn.
					objectNoSpawningTimer = defaultObjectNoSpawningTimer;

					// adjust the rates depending on the combo status of the player
					if (_gameManager.EnergyBoost)
					{
						// Energy boost takes priority over poison. Default odds 100 with
						// multiplier 3 become 33 after the cast, and the timer becomes a third.
						objectGenerationOddsFloat = objectGenerationOddsFloat / _gameManager.EnergyBoostMultiplier;
						objectNoSpawningTimer = objectNoSpawningTimer/ _gameManager.EnergyBoostMultiplier;
					}
					else if (_gameManager.Poisoned)
					{
						objectGenerationOddsFloat = objectGenerationOddsFloat / _gameManager.PoisonMultiplier;
						objectNoSpawningTimer = objectNoSpawningTimer/ _gameManager.PoisonMultiplier;
					}
					
					// back to int
					objectGenerationOdds = (int)objectGenerationOddsFloat;
				}
				else // object was not generated
				{
					// time to make the object a little more likely to be generated
					objectGenerationOdds--;
				}
			}
			else // there is a no spawning time for the object
			{
				// The random roll only starts once this reaches 0 or below.
				objectNoSpawningTimer -= Time.fixedDeltaTime;
			}
		}
	}
}
