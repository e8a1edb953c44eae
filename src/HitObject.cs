/*
 * Resolves each trigger contact of the termite, matching items by name prefix and enemies by the
 * Enemy tag. Most items go through eatItem, which scales the item's point value for energy boost
 * or poison, spawns a matching score popup, adds the points and destroys the item; coins and
 * energy drinks add their own sounds and effects. An enemy contact saves scores and achievements,
 * hides and pauses the termite, and schedules GameOver three seconds later. After every contact,
 * item achievements and capes are rechecked. Start must run first, since every handler uses the
 * references it looks up by scene object name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HitObject : MonoBehaviour
{

    private GameManager _gameManager;
    private SoundManager _soundManager;
    private Termite _termite;
    public GameObject woodPoof;
    public GameObject pointEffect100;
    public GameObject pointEffect500;
    public GameObject pointEffect2000;
    public GameObject tinyPointEffect50;
    public GameObject tinyPoisonPointEffect50;
    public GameObject poisonPointEffect100;
    public GameObject poisonPointEffect500;
    public GameObject poisonPointEffect2000;
    public GameObject tinyEnergyDrinkPointEffect250;
    public GameObject energyDrinkPointEffect500;
    public GameObject energyDrinkPointEffect2500;
    public GameObject energyDrinkPointEffect10000;
    public GameObject gameOverAnimation;
    public GameObject gameOverExplosion;
    public AudioClip gameOverClip;
    public GameObject fizzPrefab;
    public GameObject nicePrefab;

    private AchievementController achievementController;
    private ItemAchievements itemAchievementsScript;
    private PointAchievements pointAchievementsScript;
    private TimeAchievements timeAchievementsScript;
    private ManageCapes manageCapesScript;
    /// <summary>
    /// Minimum gap, in seconds of physics time, between chomp sounds; chompSoundEffectTimer counts
    /// down from it in FixedUpdate and is refilled from it when a chomp plays.
    /// </summary>
    private float defaultChompSoundEffectTimer = 0.1f;
    private float chompSoundEffectTimer;
    private BlowUpEnemies blowUpEnemiesScript;
    private PoisonTermite poisonTermiteScript;
    private GiveEnergyBoost giveEnergyBoostScript;
    private AudioSource soundEffectsAudioSource;
    private AudioSource musicAudioSource;
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        // Every reference here is found by scene object name, so renaming GameManager,
        // AchievementController, Sound Effects Audio Source or MusicManager in the scene makes
        // Find return null and Start throw a null reference.
        var gameManagerObject = GameObject.Find("GameManager");
        _gameManager = gameManagerObject.GetComponent<GameManager>();
        _soundManager = _gameManager.GetComponent<SoundManager>();
        _termite = GetComponent<Termite>();
        manageCapesScript = _termite.GetComponent<ManageCapes>();

        achievementController = GameObject.Find("AchievementController").GetComponent<AchievementController>();
        itemAchievementsScript = achievementController.GetComponent<ItemAchievements>();
        pointAchievementsScript = achievementController.GetComponent<PointAchievements>();
        timeAchievementsScript = achievementController.GetComponent<TimeAchievements>();

        // Starting with the full gap means no chomp can play in the first 0.1 s.
        chompSoundEffectTimer = defaultChompSoundEffectTimer;
        blowUpEnemiesScript = gameManagerObject.GetComponent<BlowUpEnemies>();
        poisonTermiteScript = gameManagerObject.GetComponent<PoisonTermite>();
        giveEnergyBoostScript = gameManagerObject.GetComponent<GiveEnergyBoost>();
        soundEffectsAudioSource = GameObject.Find("Sound Effects Audio Source").GetComponent<AudioSource>();
        musicAudioSource = GameObject.Find("MusicManager").GetComponent<AudioSource>();

        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Branches are tried in order and the first match wins; name prefixes are checked before
        // the Enemy tag, so an enemy whose name starts with an item prefix is handled as that
        // item.
        if (collision.gameObject.name.StartsWith("WoodBlock"))
        {
            GameObject newObject = (GameObject)Instantiate(woodPoof, collision.gameObject.transform.position, Quaternion.identity);
            Destroy(newObject, 0.5f);
            eatItem(collision.gameObject, _gameManager.WoodBlockPointValue, true);
            _gameManager.TotalWoodBlocks++;
        }
        else if (collision.gameObject.name.StartsWith("Sawdust"))
        {
            GameObject newObject = (GameObject)Instantiate(woodPoof, collision.gameObject.transform.position, Quaternion.identity);
            Destroy(newObject, 0.5f);
            eatItem(collision.gameObject, _gameManager.SawDustPointValue, true);
            _gameManager.TotalSawDust++;
        }
        else if (collision.gameObject.name.StartsWith("Coin"))
        {
            eatItem(collision.gameObject, _gameManager.CoinPointValue, false);
            _gameManager.TotalCoins++;
            // The coin is scored through eatItem before this check; only the sound and extra
            // effects depend on state, and poison takes precedence when both poison and boost are
            // set.
            if (_gameManager.Poisoned)
            {
                _soundManager.PlaySound("bad",1f);    
            }
            else if (_gameManager.EnergyBoost)
            {
                _soundManager.PlaySound("coins",1f);
                GameObject newObject = (GameObject)Instantiate(nicePrefab, collision.gameObject.transform.position, Quaternion.identity); //show a nice animation for the coin
                rotateObject(newObject.transform);
                Destroy(newObject, 1f);
                float red = (201f / 255);
                float green = (167f / 255);
                float blue = (32f / 255);
                Color gold = new Color(red, green, blue);
                // During energy boost each coin triggers an enemy-clearing milestone tinted with
                // the same gold that ManageCapes uses for the second cape.
                blowUpEnemiesScript.BlowUpEnemiesMilestone(gold);
            }
            else
            {
                _soundManager.PlaySound("coin",0.5f);
            }
        }
        else if (collision.gameObject.name.StartsWith("Bomb"))
        {
            eatItem(collision.gameObject, _gameManager.BombPointValue, false);
            _gameManager.TotalBombs++;
            blowUpEnemiesScript.blowUpEnemies();
        }
        else if (collision.gameObject.name.StartsWith("Poison"))
        {
            // Runs before eatItem, so eatItem reads the game manager flags as poisonTermite leaves
            // them when it picks the sign and the popup.
            poisonTermiteScript.poisonTermite();
            eatItem(collision.gameObject, _gameManager.PoisonPointValue, false);
            _gameManager.TotalPoison++;
        }
        else if (collision.gameObject.tag == "Enemy")
        {
            // The high score is stored per scene under the scene name plus HighScore; GetInt gives
            // 0 when nothing is saved, so any positive total sets the first record.
            string levelKey = Application.loadedLevelName + "HighScore";
            int oldHighScore = PlayerPrefs.GetInt(levelKey);
            if (_termite.TotalPoints > oldHighScore)
            {
                PlayerPrefs.SetInt(levelKey, _termite.TotalPoints);
            }

            // Achievements are granted and committed before the run's score, time and scene names
            // are saved for the gameOver scene.
            GiveDeathAchievements(collision.gameObject.name);
            achievementController.CommitAchievementProgress();

            PlayerPrefs.SetInt("Score", _termite.TotalPoints);
            PlayerPrefs.SetFloat("Time", _gameManager.TotalTime);
            PlayerPrefs.SetString("LevelName", Application.loadedLevelName);
            PlayerPrefs.SetString("PreviousSceneName", Application.loadedLevelName);
            Cursor.lockState = CursorLockMode.None;

            // this hides the termite
            GetComponent<Collider2D>().enabled = false;
            // Every child sprite is hidden as well; the collider disabled just above stops further
            // contacts during the three-second delay before GameOver.
            SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>();
            foreach (var childSprite in childSprites)
            {
                childSprite.enabled = false;
            }
            _gameManager.IsPaused = true;
            
            GameObject newObject = (GameObject)Instantiate(gameOverAnimation);
            rotateObject(newObject.transform); 
            musicAudioSource.Stop();
            soundEffectsAudioSource.PlayOneShot(gameOverClip, 1f);
            _gameManager.ExplosionShakeScreen = true;
            Instantiate(gameOverExplosion,transform.position,Quaternion.identity);

            // GameOver is called by name, and the Invoke delay runs on scaled time.
            Invoke("GameOver", 3f);
        }
        else if (collision.gameObject.name.StartsWith("EnergyDrink"))
        {
            // Energy drinks skip eatItem: points, popup and destruction are handled here, so no
            // eat animation or chomp sound plays.
            float energyDrinkPoints = _gameManager.EnergyBoostPointValue;
            Vector3 positionOffset;
            // The popup is placed 0.14 units off the termite, because the offset is subtracted:
            // lower on y when vertical, further right on x when horizontal.
            if (_gameManager.verticalOrientation)
            {
                positionOffset = new Vector3(0, 0.14f, 0);
            }
            else
            {
                positionOffset = new Vector3(-0.14f, 0, 0);
            }
            Vector3 termitePosition = transform.position;
            GameObject newObject;
            // Points use the boost state from before this drink: a drink taken while already
            // boosted scores five times EnergyBoostPointValue, so a value of 500 becomes 2500. A
            // poisoned drink scores the plain value and shows the unoffset 500 popup.
            if (_gameManager.EnergyBoost)
            {
                energyDrinkPoints = energyDrinkPoints * 5f;
                newObject = (GameObject)Instantiate(energyDrinkPointEffect2500, termitePosition - positionOffset, Quaternion.identity);
            }
            else if (_gameManager.Poisoned)
            {
                newObject = (GameObject)Instantiate(pointEffect500, termitePosition, Quaternion.identity);
            }
            else
            {
                newObject = (GameObject)Instantiate(energyDrinkPointEffect500, termitePosition - positionOffset, Quaternion.identity);
            }
            // Only the popup's first child is rotated, so each popup prefab needs a child at index
            // 0.
            rotateObject(newObject.transform.GetChild(0));
            _termite.TotalPoints += (int)energyDrinkPoints;
            _gameManager.TotalEnergyDrinks++;
            // Called after the points are added, so this drink's own score is not multiplied by
            // the boost it starts.
            giveEnergyBoostScript.giveEnergyBoost(positionOffset, termitePosition);

            Destroy(collision.gameObject);
            GameObject fizzPoof = (GameObject)Instantiate(fizzPrefab, termitePosition, Quaternion.identity);
            Destroy(fizzPoof, 1f);
        }

        // Runs after every contact, including enemy contacts and objects that match no branch.
        _gameManager.HitItem = true;
        CheckHitItemAchievements();
        manageCapesScript.CheckCapes();
    }

    /// <summary>
    /// Loads the gameOver scene, showing a video ad every fifth death when the player is connected,
    /// has no stored no_ads key and ads are supported. The countdown defaults to 4 and drops by one
    /// per death, so deaths one to four leave 3, 2, 1 and 0, and the fifth shows a ready ad and
    /// resets it to 4. If no ad is ready at 0, the count keeps falling below zero, and the first
    /// later death with a ready ad shows one.
    /// </summary>
    private void GameOver () {

        if (CyteNo.Identity.Identity.Connected && !CyteNo.Identity.PlayerPrefs.HasKey("no_ads") && Advertisement.isSupported)
        {
            var showAdCountdown = PlayerPrefs.GetInt("Show Ad Countdown", 4);
            if (showAdCountdown <= 0 && Advertisement.IsReady("video"))
            {
                // The scene loads only inside the result callback, whatever the result, so the
                // game waits until the ad finishes, is skipped or fails.
                Advertisement.Show("video", new ShowOptions
                {
                    resultCallback = result =>
                    {
                        Application.LoadLevel("gameOver");
                    }
                });
                PlayerPrefs.SetInt("Show Ad Countdown", 4);

            }
            else {
                PlayerPrefs.SetInt("Show Ad Countdown", showAdCountdown - 1);
                Application.LoadLevel("gameOver");
            }
        }
        else
        {
            Application.LoadLevel("gameOver");
        }

    }

    /// <summary>
    /// Counts the chomp gap down in physics time; the value keeps going negative between chomps,
    /// which only means the next chomp may play.
    /// </summary>
    public void FixedUpdate()
    {
        chompSoundEffectTimer -= Time.fixedDeltaTime;
    }

    /// <summary>
    /// Turns the transform a quarter turn (90 degrees) about z when the game is not in vertical
    /// orientation, and leaves it as is otherwise.
    /// </summary>
    private void rotateObject(Transform objectTransform)
    {
        if (_gameManager.verticalOrientation == false)
        {
            objectTransform.transform.Rotate(0, 0, 90f);
        }
    }

    /// <summary>
    /// Scores one eaten item, spawns its popup, triggers the eat animation and a throttled sound,
    /// then destroys the item; returns the points after scaling and sign change.
    /// </summary>
    private float eatItem(GameObject item, float points, bool playChomp)
    {

        GameObject pointEffect = null;
        if (_gameManager.EnergyBoost)
        {
            points = points * 5f;
            // Popups are chosen by the text of the float score, so only exact whole values match.
            // Under boost a base of 50 becomes 250 and shows the 250 popup; any other value spawns
            // no popup but still scores.
            switch (points.ToString())
            {
                case "250":
                    pointEffect = (GameObject)Instantiate(tinyEnergyDrinkPointEffect250, transform.position, Quaternion.identity);
                    break;
                case "500":
                    pointEffect = (GameObject)Instantiate(energyDrinkPointEffect500, transform.position, Quaternion.identity);
                    break;
                case "2500":
                    pointEffect = (GameObject)Instantiate(energyDrinkPointEffect2500, transform.position, Quaternion.identity);
                    break;
                case "10000":
                    pointEffect = (GameObject)Instantiate(energyDrinkPointEffect10000, transform.position, Quaternion.identity);
                    break;
            }
        }
        else if (_gameManager.Poisoned)
        {
            // Poison flips the sign for every item except poison and energy drinks, so a base of
            // 100 scores -100 and shows the poison 100 popup.
            if (!item.name.StartsWith("Poison") && !item.name.StartsWith("EnergyDrink")) {
                points = points * -1f;    
            }
            switch (points.ToString())
            {
                case "-50":
                    pointEffect = (GameObject)Instantiate(tinyPoisonPointEffect50, transform.position, Quaternion.identity);
                    break;
                case "-100":
                    pointEffect = (GameObject)Instantiate(poisonPointEffect100, transform.position, Quaternion.identity);
                    break;
                case "-500":
                    pointEffect = (GameObject)Instantiate(poisonPointEffect500, transform.position, Quaternion.identity);
                    break;
                case "-2000":
                    pointEffect = (GameObject)Instantiate(poisonPointEffect2000, transform.position, Quaternion.identity);
                    break;
            }
        }
        else
        {
            switch (points.ToString())
            {
                case "50":
                    pointEffect = (GameObject)Instantiate(tinyPointEffect50, transform.position, Quaternion.identity);
                    break;
                case "100":
                    pointEffect = (GameObject)Instantiate(pointEffect100, transform.position, Quaternion.identity);
                    break;
                case "500":
                    pointEffect = (GameObject)Instantiate(pointEffect500, transform.position, Quaternion.identity);
                    break;
                case "2000":
                    pointEffect = (GameObject)Instantiate(pointEffect2000, transform.position, Quaternion.identity);
                    break;
                // A negative value reaching this unpoisoned branch shows the poison 500 popup.
                case "-500":
                    pointEffect = (GameObject)Instantiate(poisonPointEffect500, transform.position, Quaternion.identity);
                    break;
            }
        }

        if (pointEffect != null)
        {
            rotateObject(pointEffect.transform.GetChild(0));
        }
        
        // The float score is truncated to int when it is added.
        _termite.TotalPoints += (int)points;
        animator.SetTrigger("EatWood");
        // Items eaten without a chomp skip the sound and leave the timer alone; a chomp within 0.1
        // s of the last one is silent but still scores.
        if (playChomp && chompSoundEffectTimer <= 0)
        {
            chompSoundEffectTimer = defaultChompSoundEffectTimer;
            if (_gameManager.Poisoned)
            {
                _soundManager.PlaySound("bad",1f);
            }
            else
            {
                _soundManager.PlaySound("chomp",1f);
            }
        }       

        Destroy(item);
        return points;
    }

    private void GiveDeathAchievements(string enemyName)
    {
        if (enemyName.StartsWith("Long Wires"))
        {
            // Drops the first five characters, "Long ", so a name such as "Long Wires" is checked
            // as "Wires" below and in the per-enemy key.
            enemyName = enemyName.Substring(5);
        }

        if (enemyName.StartsWith("Car"))
        {
            achievementController.SetProgressToAchievement("Frogs make it look easy", 1);
        }

        // Boost takes precedence over poison, so at most one of these two achievements is granted
        // per death.
        if (_gameManager.EnergyBoost)
        {
            achievementController.SetProgressToAchievement("Ramming speed", 1);
        }
        else if (_gameManager.Poisoned)
        {
            achievementController.SetProgressToAchievement("And I'm taking you with me", 1);
        }

        // Each distinct enemy name is stored once under its name plus " Death", so Tour of Duty
        // gains one step per new name and nothing for repeats.
        if (PlayerPrefs.GetInt(enemyName + " Death", 0) == 0)
        {
            PlayerPrefs.SetInt(enemyName + " Death", 1);
            achievementController.AddProgressToAchievement("Tour of Duty", 1);
        }

        itemAchievementsScript.CheckDeathAchievements();
        pointAchievementsScript.CheckDeathAchievements();
        timeAchievementsScript.CheckDeathAchievements();
    }

    private void CheckHitItemAchievements()
    {
        itemAchievementsScript.CheckHitItemAchievements();
        pointAchievementsScript.CheckHitItemAchievements();
    }
}
