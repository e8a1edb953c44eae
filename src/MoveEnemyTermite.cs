/*
 * Moves an enemy termite through states held as flags in EnemyTermite. It first climbs until it
 * passes the bottom of a vertical band. After that it sinks while poisoned and climbs while
 * boosted. Otherwise it locks onto a tagged item and walks toward it, sinking slowly during the
 * cooldown that eating sets. Its height is then clamped to the band, and touching the top starts a
 * cooldown.
 */
using UnityEngine;

public class MoveEnemyTermite : MoveObject {

    private float _yMax;
    private float _yMin;
    private GameObject lockedOnItem;
    private EnemyTermite enemyTermiteScript;

    public float enemyTermiteSpeed = 0.01f;
    public float poisonedEnemyTermiteSpeed = 0.04f;
    public float idleEnemyTermiteSpeed = 0.01f;

    public override void Start()
    {
        speed = enemyTermiteSpeed;
        base.Start();
        lockedOnItem = null;
        enemyTermiteScript = GetComponent<EnemyTermite>();
        Sprite termiteSprite = GetComponentInChildren<SpriteRenderer>().sprite;
        GameObject cameraObject = GameObject.Find("Camera");
        Camera cameraObjectToCheck = cameraObject.GetComponent<Camera>();
        // The band is centred on the camera and spans the view's width-based extent, minus half
        // the sprite at the top and half plus 35% of the sprite at the bottom. Example: camera y
        // 0, size 5, aspect 0.6 and sprite 1 give _yMax 2.5 and _yMin -2.85.
        _yMax = cameraObject.transform.position.y + cameraObjectToCheck.orthographicSize * cameraObjectToCheck.aspect - termiteSprite.bounds.size.y / 2.0f;
        _yMin = cameraObject.transform.position.y - cameraObjectToCheck.orthographicSize * cameraObjectToCheck.aspect + termiteSprite.bounds.size.y / 2.0f - (termiteSprite.bounds.size.y * 0.35f);
    }

    public override void FixedUpdate()
    {
        if (enemyTermiteScript.reachedScreen)
        {
            if (enemyTermiteScript.isPoisoned)
            {
                // Poison overrides the other states: the termite only sinks, four times as fast as
                // normal with the default values.
                transform.position += new Vector3(0, -poisonedEnemyTermiteSpeed, 0);
            }
            else if (enemyTermiteScript.hasEnergyBoost)
            {
                // A boosted termite climbs at 1.5 times its normal speed.
                transform.position += new Vector3(0, enemyTermiteSpeed * 1.5f, 0);
            }
            else
            {
                if (enemyTermiteScript.lockedOnCoolDownTimer <= 0.0f)
                {
                    // Needs a new target when there is none, it has been eaten up or it dropped below the screen. 
                    if (lockedOnItem == null || lockedOnItem.transform.position.y < _yMin)
                    {
                        // The step that picks a target does not move the termite. With no items
                        // above the band's bottom the target stays null and the termite waits.
                        lockedOnItem = null;
                        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
                        {
                            // Chose an initial item above the bottom for the first loop
                            // or set a new item that is within the parameters of Height and is closer to this termite.
                            if (item.transform.position.y > _yMin && (lockedOnItem == null || (item.transform.position.y < _yMax && Vector3.Distance(transform.position, item.transform.position) < Vector3.Distance(transform.position, lockedOnItem.transform.position))))
                            {
                                // The first item above the bottom is taken even if it lies above
                                // _yMax. Later items replace it only if they are below _yMax and
                                // nearer.
                                lockedOnItem = item;
                            }
                        }
                    }
                    else
                    {
                        // MoveTowards moves at most enemyTermiteSpeed per step and stops on the
                        // target without overshooting.
                        transform.position = Vector3.MoveTowards(transform.position, lockedOnItem.transform.position, enemyTermiteSpeed);
                    }
                }
                else
                {
                    // While cooling down after eating or touching the top, the termite sinks and
                    // counts the timer down by the fixed step.
                    transform.position += new Vector3(0, -idleEnemyTermiteSpeed, 0);
                    enemyTermiteScript.lockedOnCoolDownTimer -= Time.fixedDeltaTime;
                }


                // Touching the top clamps the termite there and starts a cooldown so it sinks
                // back. Touching the bottom clears the cooldown so it can pick a target at once.
                if (transform.position.y > _yMax)
                {
                    transform.position = new Vector3(transform.position.x, _yMax, transform.position.z);
                    enemyTermiteScript.setLockedOnCoolDownTimer();
                }
                else if (transform.position.y < _yMin)
                {
                    transform.position = new Vector3(transform.position.x, _yMin, transform.position.z);
                    enemyTermiteScript.lockedOnCoolDownTimer = 0.0f;
                }
            }
        }
        else
        {
            // Before arrival the termite climbs at normal speed whatever its flags; arrival is
            // marked once it is above _yMin.
            transform.position += new Vector3(0, enemyTermiteSpeed, 0);

            if (transform.position.y > _yMin)
            {
                enemyTermiteScript.reachedScreen = true;
            }
        }
    }
}
