/*
 * Spawns woodpeckers just past the left or right edge of the background, above the camera, and
 * plays their sound on every spawn. Start skips base.Start(). It takes the game and sound managers
 * from its own GameObject, then derives both spawn x values from the background and woodpecker
 * sprite widths and the start height from the camera. It sets isEnemy from the sprite prefab's tag
 * before calling Reset(). FixedUpdate waits out the cooldown, rolls the odds with no population
 * cap, and resets the odds and cooldown after each spawn.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateWoodPeckers : CreateObjects
{
    public GameObject woodPeckerPrefab;
    public GameObject woodPeckerSpritePrefab;
    private float _xLeft;
    private float _xRight;

    public int defaultWoodPeckerGenerationOdds = 1000;

    public string woodPeckerSoundEffectTitle = "woodpecker";

    public float defaultNoSpawningTimer = 1.5f;

    public override void Start()
    {
        objectPrefab = woodPeckerPrefab;
        objectSpritePrefab = woodPeckerSpritePrefab;
        objectGenerationOdds = defaultWoodPeckerGenerationOdds;
        defaultObjectGenerationOdds = defaultWoodPeckerGenerationOdds;
        soundEffectTitle = woodPeckerSoundEffectTitle;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;
        // GetComponent reads from this same GameObject, so the spawner has to sit on the object
        // that carries the GameManager and SoundManager.
        _gameManager = GetComponent<GameManager>();
        _soundManager = GetComponent<SoundManager>();

        GameObject background = GameObject.Find("Background2");
        Sprite backgroundSprite = background.GetComponentInChildren<SpriteRenderer>().sprite;
        Sprite woodPeckerSprite = woodPeckerSpritePrefab.GetComponent<SpriteRenderer>().sprite;

        // Half the background width reaches its edge, and 22% of the woodpecker width pushes the
        // spawn further out. A background 10 wide and a bird 2 wide give a margin of 5.44.
        float xMarginLevelSpawn = (backgroundSprite.bounds.size.x / 2f) + (woodPeckerSprite.bounds.size.x * 0.22F);
        _xLeft = background.transform.position.x - xMarginLevelSpawn;
        _xRight = background.transform.position.x + xMarginLevelSpawn;

        Camera mainCamera = GameObject.Find("Camera").GetComponent<Camera>();
        float cameraHeight = 0f;

        // In horizontal layout the half-height is scaled by the aspect, to match the swapped axes
        // used in CreateWires.
        if (_gameManager.verticalOrientation)
        {
            cameraHeight = mainCamera.orthographicSize;
        }
        else
        {
            cameraHeight = mainCamera.orthographicSize * mainCamera.aspect;
        }

        _yHighStartPosition = mainCamera.transform.position.y + (cameraHeight * 2);

        // The tag is read from the sprite prefab, not from the spawned prefab.
        isEnemy = (woodPeckerSpritePrefab.tag == "Enemy") ? true : false;

        Reset();

    }

    public override void FixedUpdate()
    {
        if (_spawningEnabled)
        {
            if (objectNoSpawningTimer <= 0f)
            {
                if (Random.Range(1, objectGenerationOdds) == 1)
                {
                    GameObject woodPecker = Instantiate(objectPrefab);
                    // The sound plays on every spawn with no null check on the title, unlike the
                    // other spawners.
                    _soundManager.PlaySound(soundEffectTitle, 1f);

                    // Random.Range(1, 3) yields 1 or 2, so each edge is chosen half the time. Only
                    // right-side birds get their x scale negated.
                    if (Random.Range(1, 3) == 1)
                    {
                        woodPecker.transform.position = new Vector3(_xLeft, _yHighStartPosition, 0);
                    }
                    else
                    {
                        woodPecker.transform.position = new Vector3(_xRight, _yHighStartPosition, 0);
                        woodPecker.transform.localScale = new Vector3(woodPecker.transform.localScale.x * -1f, woodPecker.transform.localScale.y, woodPecker.transform.localScale.z);
                    }


                    float newObjectGenerationOdds = defaultObjectGenerationOdds;
                    objectNoSpawningTimer = defaultObjectNoSpawningTimer;

                    // Energy boost is checked before poison. With odds of 1000 and a multiplier of
                    // 2, the next odds are 500.
                    if (_gameManager.EnergyBoost)
                    {
                        newObjectGenerationOdds = newObjectGenerationOdds / _gameManager.EnergyBoostMultiplier;
                        objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.EnergyBoostMultiplier;
                    }
                    else if (_gameManager.Poisoned)
                    {
                        newObjectGenerationOdds = newObjectGenerationOdds / _gameManager.PoisonMultiplier;
                        objectNoSpawningTimer = objectNoSpawningTimer / _gameManager.PoisonMultiplier;
                    }

                    objectGenerationOdds = (int)newObjectGenerationOdds;
                }
                else
                {
                    // A miss lowers the odds by one, so a spawn becomes certain once they reach 2.
                    objectGenerationOdds -= 1;
                }

            }
            else
            {
                objectNoSpawningTimer -= Time.fixedDeltaTime;
            }
        }
    }
}
