/*
 * Holds the shared state of a play session that the other gameplay scripts read and write, and
 * sets the session up. Awake spawns the player termite, applies saved control and volume settings
 * from PlayerPrefs, detects mobile platforms and caches three achievement checkers, then calls
 * Reset. Reset returns every tuning value, counter and flag to its starting number and adds to
 * persistent play counters, so it needs the termite Awake created. Update polls the achievement
 * checkers on a quarter-second timer, and PlayerPrefs are written to disk when the component is
 * disabled or the application quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    // PREFABS
    public GameObject termite;

    // CONTROL SETUP
    public float controlSensitivity;
    public string controlScheme;

    // DEVICE SETUP
    public bool isMobileDevice;

    // OBJECT PROPERTIES
    public float _objectSpeed;
    private int _woodBlockPointValue;
    /// <summary>
    /// The spawned player termite; Reset moves this instance back to its start point instead of
    /// spawning a new one.
    /// </summary>
    private GameObject _termite1GameObject;
    private bool _poisoned;
    private bool _energyBoost;
    private int _energyBoostPointValue;
    private int _sawDustPointValue;
    private int _coinPointValue;
    private int _bombPointValue;
    private int _poisonPointValue;
    /// <summary>
    /// No setter: only Reset assigns the boost multiplier (1.5) and the poison multiplier (0.8),
    /// and the boost and poison scripts read them to scale spawner settings.
    /// </summary>
    private float _energyBoostMultiplier;
    private float _poisonMultiplier;
    private bool _isPaused;

    // ORIENTATION
    public bool verticalOrientation;

    // PLAY STATS
    private int _totalEnergyDrinks;
    private int _totalWoodBlocks;
    private int _totalCoins;
    private int _totalSawDust;
    private int _totalBombs;
    private int _totalPoison;
    private float _totalStaples;
    /// <summary>
    /// Advanced by elapsed frame time while IsPaused is false, and zeroed by Reset.
    /// </summary>
    private float _totalTime;

    // ENEMY PROPERTIES
    private int _enemyTermiteAmount;
    /// <summary>
    /// Cap starting at 4 in Reset, raised by one every 60 seconds by IncreaseMaxEnemyTermiteAmount.
    /// </summary>
    private int _maxEnemyTermiteAmount;

    // OBJECT REFERENCES
    public GameObject pauseCanvasObject;
    public GameObject optionsCanvasObject;

    // SCREEN SHAKE
    private bool _enemiesBeingBlownUp;
    private bool _mouseShakeScreen;
    private bool _explosionShakeScreen;

    public GameObject explosionMarkPrefab;

    private bool _missedWoodBlock;
    private bool _hitItem;

    // ACHIEVEMENT TIMER
    float achievementTimer;

    // ACHIEVEMENT SCRIPTS
    PlayAchievements playAchievementsScript;
    /// <summary>
    /// Together with playAchievementsScript, these are fetched from the AchievementController
    /// object in Awake and polled together in Update.
    /// </summary>
    ItemAchievements itemAchievementsScript;
    TimeAchievements timeAchievementsScript;

    public GameManager()
    {

    }

    public float ObjectSpeed
    {
        get
        {
            return _objectSpeed;
        }
        set
        {
            _objectSpeed = value;
        }
    }

    public int WoodBlockPointValue
    {
        get
        {
            return _woodBlockPointValue;
        }
        set
        {
            _woodBlockPointValue = value;
        }
    }

    public bool EnergyBoost
    {
        get
        {
            return _energyBoost;
        }
        set
        {
            _energyBoost = value;
        }
    }

    public bool Poisoned
    {
        get
        {
            return _poisoned;
        }
        set
        {
            _poisoned = value;
        }
    }

    public int EnergyBoostPointValue
    {
        get
        {
            return _energyBoostPointValue;
        }
        set
        {
            _energyBoostPointValue = value;
        }
    }

    public int SawDustPointValue
    {
        get
        {
            return _sawDustPointValue;
        }
        set
        {
            _sawDustPointValue = value;
        }
    }

    public int CoinPointValue
    {
        get 
        {
            return _coinPointValue;
        }
        set 
        {
            _coinPointValue = value;
        }
    }

    public int BombPointValue
    {
        get 
        {
            return _bombPointValue;
        }
        set 
        {
            _bombPointValue = value;
        }
    }

	public int PoisonPointValue
	{
		get
		{
			return _poisonPointValue;
		}
		set
		{
			_poisonPointValue = value;
		}
	}

	public int EnemyTermiteAmount
	{
		get
		{
			return _enemyTermiteAmount;
		}
		set
		{
			_enemyTermiteAmount = value;
		}
	}

	public int MaxEnemyTermiteAmount
	{
		get
		{
			return _maxEnemyTermiteAmount;
		}
		set
		{
			_maxEnemyTermiteAmount = value;
		}
	}

	/// <summary>
	/// GiveEnergyBoost divides spawner odds and no-spawn timers by this when a boost starts and
	/// multiplies them by it again when the boost expires.
	/// </summary>
	public float EnergyBoostMultiplier
	{
		get
		{
			return _energyBoostMultiplier;
		}
	}

	/// <summary>
	/// PoisonTermite divides by this 0.8 value when poison starts, so odds and timers grow, and
	/// multiplies by it again when the poison wears off.
	/// </summary>
	public float PoisonMultiplier
	{
		get
		{
			return _poisonMultiplier;
		}
    }

	/// <summary>
	/// Set by OpenPauseMenu; IncreaseTotalTime and InteractiveTutorial check it before doing their
	/// per-frame work.
	/// </summary>
	public bool IsPaused
	{
		get
		{
			return _isPaused;
		}
		set
		{
			_isPaused = value;
		}
	}

	public bool EnemiesBeingBlownUp
	{
		get
		{
			return _enemiesBeingBlownUp;
		}
		set
		{
			_enemiesBeingBlownUp = value;
		}
	}

	public bool MouseShakeScreen
	{
		get
		{
			return _mouseShakeScreen;
		}
		set
		{
			_mouseShakeScreen = value;
		}
	}

	public bool ExplosionShakeScreen
	{
		get
		{
			return _explosionShakeScreen;
		}
		set
		{
			_explosionShakeScreen = value;
		}
	}

	public bool MissedWoodBlock
	{
		get
		{
			return _missedWoodBlock;
		}
		set
		{
			_missedWoodBlock = value;
		}
	}

	public bool HitItem
	{
		get
		{
			return _hitItem;
		}
		set
		{
			_hitItem = value;
		}
	}

	public int TotalEnergyDrinks
	{
		get
		{
			return _totalEnergyDrinks;
		}
		set
		{
			_totalEnergyDrinks = value;
		}
	}

	public int TotalWoodBlocks
	{
		get
		{
			return _totalWoodBlocks;
		}
		set
		{
			_totalWoodBlocks = value;
		}
	}

	public int TotalCoins
	{
		get
		{
			return _totalCoins;
		}
		set
		{
			_totalCoins = value;
		}
	}

	public int TotalBombs
	{
		get
		{
			return _totalBombs;
		}
		set
		{
			_totalBombs = value;
		}
	}

	public int TotalSawDust
	{
		get
		{
			return _totalSawDust;
		}
		set
		{
			_totalSawDust = value;
		}
	}

	public int TotalPoison
	{
		get
		{
			return _totalPoison;
		}
		set
		{
			_totalPoison = value;
		}
	}

	public float TotalStaples
	{
		get
		{
			return _totalStaples;
		}
		set
		{
			_totalStaples = value;
		}
	}

	public float TotalTime
	{
		get
		{
			return _totalTime;
		}
		set
		{
			_totalTime = value;
		}
	}


	// Tutorial Serial Spawning
	public void PreventSpawningFor(string name) {
		// The names carry Unity's "(Clone)" suffix because they are compared against instantiated
		// objects; each case turns off the matching spawner component on this same GameObject, and
		// any other name is ignored.
		switch (name) {
			case "WoodBlock(Clone)":
				GetComponent<CreateWoodBlocks> ().SpawningEnabled = false;
				break;
			case "Spider(Clone)":
				GetComponent<CreateSpiders> ().SpawningEnabled = false;
				break;
			case "Knot(Clone)":
				GetComponent<CreateKnots> ().SpawningEnabled = false;
				break;
			case "EnergyDrink(Clone)":
				GetComponent<CreateEnergys> ().SpawningEnabled = false;
				break;
			case "Woodpecker(Clone)":
				GetComponent<CreateWoodPeckers> ().SpawningEnabled = false;
				break;
			case "DustBunny(Clone)":
				GetComponent<CreateDustBunnies> ().SpawningEnabled = false;
				break;
		}
	}

	/// <summary>
	/// Same name table as PreventSpawningFor, so a spawner kind added to one switch also needs
	/// adding to the other.
	/// </summary>
	public void EnableSpawningFor(string name) {
		switch (name) {
			case "WoodBlock(Clone)":
				GetComponent<CreateWoodBlocks> ().SpawningEnabled = true;
				break;
			case "Spider(Clone)":
				GetComponent<CreateSpiders> ().SpawningEnabled = true;
				break;
			case "Knot(Clone)":
				GetComponent<CreateKnots> ().SpawningEnabled = true;
				break;
			case "EnergyDrink(Clone)":
				GetComponent<CreateEnergys> ().SpawningEnabled = true;
				break;
			case "Woodpecker(Clone)":
				GetComponent<CreateWoodPeckers> ().SpawningEnabled = true;
				break;
			case "DustBunny(Clone)":
				GetComponent<CreateDustBunnies> ().SpawningEnabled = true;
				break;
		}
	}

    // GAME MANGER METHODS
    void Awake()
    {
        // Done in Awake, which runs before any Start, so Termite1 already exists when other
        // scripts look it up in their Start.
        _termite1GameObject = (GameObject)Instantiate(termite, new Vector3(0, -0.5f, 0), Quaternion.identity);
        _termite1GameObject.name = "Termite1";

        // setup control sensitivity.
        controlSensitivity = PlayerPrefs.HasKey("Control Sensitivity") ? PlayerPrefs.GetFloat("Control Sensitivity") : 6.0f;
        // Missing keys fall back to defaults: a sensitivity of 6.0 and the Touch Controls scheme.
        controlScheme = PlayerPrefs.HasKey("Control Scheme") ? PlayerPrefs.GetString("Control Scheme") : "Touch Controls";

        // Both volume lookups need scene objects with these exact names; saved volumes default to
        // 1, full volume.
        AudioSource musicAudioSource = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        musicAudioSource.volume = PlayerPrefs.HasKey("Music Volume") ? PlayerPrefs.GetFloat("Music Volume") : 1;

        AudioSource soundEffectsAudioSource = GameObject.Find("Sound Effects Audio Source").GetComponent<AudioSource>();
        soundEffectsAudioSource.volume = PlayerPrefs.HasKey("Sound Effects Volume") ? PlayerPrefs.GetFloat("Sound Effects Volume") : 1;

        // Only Android and iOS players count as mobile; the editor and desktop builds get the
        // keyboard pause path in OpenPauseMenu.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            isMobileDevice = true;
        }
        else
        {
            isMobileDevice = false;
        }

        // The three achievement checkers must be components on the same object as
        // AchievementController.
        AchievementController ac = GameObject.Find("AchievementController").GetComponent<AchievementController>();
        playAchievementsScript = ac.GetComponent<PlayAchievements>();
        itemAchievementsScript = ac.GetComponent<ItemAchievements>();
        timeAchievementsScript = ac.GetComponent<TimeAchievements>();

        // Called last, because Reset moves the termite that was just spawned above.
        Reset();
    }

    public void Reset()
    {
        // Public so a run can be restarted in place; every value below goes back to its starting
        // number.
        _termite1GameObject.transform.position = new Vector3(0, -0.5f, 0);

        // setup the cursor for game mode.
        Cursor.lockState = CursorLockMode.Locked;
        // Cursor is locked and hidden for play; pausing in OpenPauseMenu frees and shows it.
        Cursor.visible = false;

        // Undoes what pausing sets: normal time scale, audio resumed and the screen kept awake.
        Time.timeScale = 1;
        AudioListener.pause = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //  object properties
        _objectSpeed = 0.02f;
        // Point values per pickup kind; the poison value is negative.
        _woodBlockPointValue = 100;
        _energyBoostPointValue = 500;
        _sawDustPointValue = 50;
        _coinPointValue = 2000;
        _bombPointValue = 500;
        _poisonPointValue = -500;
        _energyBoost = false;
        // A boost divides spawner odds and timers by 1.5 and a poisoning divides them by 0.8; each
        // multiplies them back on expiry.
        _energyBoostMultiplier = 1.5f;
        _poisoned = false;
        _poisonMultiplier = 0.8f;

        // play stat properties
        _totalEnergyDrinks = 0;
        // Per-run counters, zeroed on every Reset, unlike the PlayerPrefs play counts below, which
        // persist between sessions.
        _totalWoodBlocks = 0;
        _totalCoins = 0;
        _totalBombs = 0;
        _totalSawDust = 0;
        _totalPoison = 0;
        _totalStaples = 0;
        _totalTime = 0f;

        // other properties
        _missedWoodBlock = false;
        _hitItem = false;

        // enemy props
        _enemyTermiteAmount = 0;
        _maxEnemyTermiteAmount = 4;

        _enemiesBeingBlownUp = false;
        _mouseShakeScreen = false;
        _explosionShakeScreen = false;

        // achievement timer
        achievementTimer = 0;

        // STAT COLLECTION
        IncreasePlays("Total Plays");
        // GetString returns an empty string when no difficulty is saved; that matches no case, so
        // then only Total Plays is counted.
        switch (PlayerPrefs.GetString("Difficulty"))
        {
            case "Normal":
                IncreasePlays("Total Normal Plays");
                break;
            case "Hard":
                IncreasePlays("Total Hard Plays");
                break;
            case "Insane":
                IncreasePlays("Total Insane Plays");
                break;
        }
    }

    public void IncreasePlays(string playerPrefName)
    {
        // With the default of 0 the first call stores 1; the new value reaches disk when
        // PlayerPrefs.Save runs in OnDisable or OnApplicationQuit.
        int currentValue = PlayerPrefs.GetInt(playerPrefName, 0);
        currentValue++;
        PlayerPrefs.SetInt(playerPrefName, currentValue);
    }

    private void SetLevelPref()
    {
        // Any scene name not listed, including level1, keeps this Level 1 default.
        string levelPref = "Level 1";

        switch (Application.loadedLevelName)
        {
            case "level2":
                levelPref = "Level 2";
                break;
            case "level3":
                levelPref = "Level 3";
                break;
            case "level4":
                levelPref = "Level 4";
                break;
            case "level5":
                levelPref = "Level 5";
                break;
        }
        PlayerPrefs.SetString("PreviousLevelName", levelPref);
    }

    void OnDisable()
    {
        // Writes the play counters and any other changed PlayerPrefs to disk.
        PlayerPrefs.Save();
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    // checks for achievements every quarter of a second instead of every update()
	void Update ()
    {
        // deltaTime is scaled by timeScale, so while paused (timeScale 0) the timer stops and no
        // checks run.
        achievementTimer += Time.deltaTime;

        if (achievementTimer >= 0.25f)
        {
            // Resetting to 0 drops any overshoot, so checks come every 0.25 s or slightly later,
            // about every 15 to 16 frames at 60 fps.
            achievementTimer = 0;
            playAchievementsScript.CheckAchievements();
            itemAchievementsScript.CheckAchievements();
            timeAchievementsScript.CheckAchievements();
        }
	}
}
