/*
 * Spawns wires at a fixed left or right x above the camera. While the game manager reports enemies
 * being blown up, it leaves an explosion mark instead of a wire. Start does its own setup rather
 * than calling base.Start(): it finds the game manager and measures the camera and wire sprite to
 * fix the two spawn x values and the start height, then calls Reset(). FixedUpdate has no
 * population cap. It waits out the cooldown, rolls the odds, and after any hit resets the odds and
 * cooldown with the boost or poison scaling.
 */
using UnityEngine;

/// <summary>
/// Enemy created for a level.
/// </summary>
public class CreateWires : CreateObjects
{
    public GameObject wirePrefab;
    /// <summary>
    /// These are the only x positions wires use, so they are computed once in Start from the camera
    /// and sprite sizes.
    /// </summary>
    private float _xLeft;
    private float _xRight;

    public int defaultWireGenerationOdds = 1000;

    public float defaultNoSpawningTimer = 1f;

    public override void Start()
    {
        objectPrefab = wirePrefab;
        objectSpritePrefab = wirePrefab;
        objectGenerationOdds = defaultWireGenerationOdds;
        defaultObjectGenerationOdds = defaultWireGenerationOdds;
        defaultObjectNoSpawningTimer = defaultNoSpawningTimer;
        objectNoSpawningTimer = defaultNoSpawningTimer;

        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        GameObject background = GameObject.Find("Background2");
        Sprite wireSprite = wirePrefab.GetComponent<SpriteRenderer>().sprite;
        Camera mainCamera = GameObject.Find("Camera").GetComponent<Camera>();

        float cameraWidth = 0f;
        float cameraHeight = 0f;

        // The half-extents swap when the layout is horizontal, so cameraWidth always measures
        // along the axis used for spawning x.
        if (_gameManager.verticalOrientation)
        {
            cameraWidth = mainCamera.orthographicSize * mainCamera.aspect;
            cameraHeight = mainCamera.orthographicSize;
        }
        else
        {
            cameraWidth = mainCamera.orthographicSize;
            cameraHeight = mainCamera.orthographicSize * mainCamera.aspect;
        }

        // The wire is pulled inward by 40% of its sprite width. For example, a half-width of 5 and
        // a sprite 2 wide give a margin of 4.2 on each side of the background's x.
        float xMarginLevelSpawn = cameraWidth + (wireSprite.bounds.size.x * (-0.4F));
        _xLeft = background.transform.position.x - xMarginLevelSpawn;
        _xRight = background.transform.position.x + xMarginLevelSpawn;

        // The camera y plus twice the half-height puts the start line one half-height above the
        // top edge of the view.
        _yHighStartPosition = mainCamera.transform.position.y + (cameraHeight * 2);

        isEnemy = (wirePrefab.tag == "Enemy") ? true : false;

        // Reset() runs last because it comes after all the spawn geometry and isEnemy are set.
        Reset();

    }

    public override void FixedUpdate()
    {
        if (_spawningEnabled)
        {
            if (objectNoSpawningTimer <= 0f)
            {
                // Unlike the termite spawners, there is no population cap here: every step past
                // the cooldown rolls the odds.
                if (Random.Range(1, objectGenerationOdds) == 1)
                {
                    // During a blow-up, a hit produces only an explosion mark at a random x. No
                    // wire is created and no sound plays, but the odds and cooldown below still
                    // reset.
                    if (_gameManager.EnemiesBeingBlownUp)
                    {
                        GameObject explosionMark = (GameObject)Instantiate(_gameManager.explosionMarkPrefab, new Vector3(Random.Range(_xMin, _xMax), _yHighStartPosition, 0), Quaternion.identity);

                        if (!_gameManager.verticalOrientation && rotateObjectForHorizontal)
                        {
                            explosionMark.transform.Rotate(0f, 0f, 90f);
                        }
                        else
                        {
                            explosionMark.transform.rotation = Quaternion.identity;
                        }
                    }
                    else
                    {
                        GameObject wire = Instantiate(objectPrefab);

                        // Random.Range(1, 3) returns 1 or 2, so each side gets half of the spawns.
                        if (Random.Range(1, 3) == 1)
                        {
                            wire.transform.position = new Vector3(_xLeft, _yHighStartPosition, 0);
                            wire.transform.localScale = new Vector3(wire.transform.localScale.x, wire.transform.localScale.y, wire.transform.localScale.z);
                        }
                        else
                        {
                            wire.transform.position = new Vector3(_xRight, _yHighStartPosition, 0);
                            // Right-side wires negate their x scale, which mirrors them relative
                            // to left-side ones.
                            wire.transform.localScale = new Vector3(wire.transform.localScale.x * -1f, wire.transform.localScale.y, wire.transform.localScale.z);
                        }

                        if (soundEffectTitle != null)
                        {
                            _soundManager.PlaySound(soundEffectTitle, 1f);
                        }
                    }

                    // This reset runs after both the wire and the explosion-mark branches. Energy
                    // boost is checked before poison.
                    float newObjectGenerationOdds = defaultObjectGenerationOdds;
                    objectNoSpawningTimer = defaultObjectNoSpawningTimer;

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
                    // Each miss lowers the odds by one until a hit restores the scaled default.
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
