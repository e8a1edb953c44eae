/*
 * Handles what an enemy termite does when it touches items after reaching the screen, matching the
 * other object by its clone name. Every eaten item is destroyed and plays the eating animation.
 * Eating also restarts the termite's cooldown in EnemyTermite, during which MoveEnemyTermite lets
 * it sink. Bombs cost the player termite 5000 points. Poison and energy drinks cancel each other
 * or set a flag on the termite.
 */
using UnityEngine;

public class EnemyTermiteHitObject : MonoBehaviour
{
    private GameManager _gameManager;
    private Termite _termite;
    private float chompSoundEffectTimer;
    private float defaultChompSoundEffectTimer = .1f;
    private EnemyTermite enemyTermiteScript;
    public GameObject pointEffectNegative5000;

    // Use this for initialization
    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        _termite = GameObject.Find("Termite1").GetComponent<Termite>();
        enemyTermiteScript = GetComponent<EnemyTermite>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Collisions before reachedScreen is set are ignored.
        if (enemyTermiteScript.reachedScreen)
        {
            // Names are matched against instantiated copies, so an object without the (Clone)
            // suffix, or any other name, falls through untouched.
            switch (collision.gameObject.name)
            {
                case "WoodBlock(Clone)":
                    eatItem(collision.gameObject, true);
                    break;
                case "Sawdust(Clone)":
                    eatItem(collision.gameObject, true);
                    break;
                case "Coin(Clone)":
                    eatItem(collision.gameObject, false);
                    _gameManager.GetComponent<SoundManager>().PlaySound("coin", 0.2f);
                    break;
                case "Bomb(Clone)":
                    eatItem(collision.gameObject, false);
                    // The negative-points effect appears at the player termite's position, not at
                    // the enemy's.
                    GameObject pointEffect = (GameObject)Instantiate(pointEffectNegative5000, _termite.transform.position, Quaternion.identity);
                    rotateObject(pointEffect.transform.GetChild(0));
                    _termite.TotalPoints -= 5000;
                    _gameManager.GetComponent<SoundManager>().PlaySound("bomb", 0.7f);
                    break;
                case "Poison(Clone)":
                    eatItem(collision.gameObject, false);
                    // Poison first cancels an active boost; only a termite without a boost becomes
                    // poisoned.
                    if (enemyTermiteScript.hasEnergyBoost)
                    {
                        enemyTermiteScript.hasEnergyBoost = false;
                        GetComponent<Animator>().SetBool("EnergyEffect", false);
                    }
                    else
                        enemyTermiteScript.isPoisoned = true;
                    _gameManager.GetComponent<SoundManager>().PlaySound("poison", 0.2f);
                    break;
                case "EnergyDrink(Clone)":
                    eatItem(collision.gameObject, false);
                    // An energy drink first cures poison; only a termite that is not poisoned gets
                    // the boost and its animation.
                    if (enemyTermiteScript.isPoisoned)
                    {
                        enemyTermiteScript.isPoisoned = false;
                    }
                    else
                    {
                        enemyTermiteScript.hasEnergyBoost = true;
                        GetComponent<Animator>().SetBool("EnergyEffect", true);
                    }
                    _gameManager.GetComponent<SoundManager>().PlaySound("whoosh", 0.3f);
                    break;
            }
        }
    }

    public void FixedUpdate()
    {
        // The timer keeps falling below zero between chomps; eatItem only checks that it is at or
        // below zero.
        chompSoundEffectTimer -= Time.fixedDeltaTime;
    }

    void eatItem(GameObject item, bool playChomp)
    {
        GetComponent<Animator>().SetTrigger("EatWood");
        // Limits the chomp sound to once per 0.1 seconds, so several items eaten in quick
        // succession play it once.
        if (chompSoundEffectTimer <= 0) {
            chompSoundEffectTimer = defaultChompSoundEffectTimer;
            _gameManager.GetComponent<SoundManager>().PlaySound("chomp", 0.5f);
        }
        enemyTermiteScript.setLockedOnCoolDownTimer();
        Destroy(item);
    }

    void rotateObject(Transform objectTransform) {
        // The effect's child is turned 90 degrees only in horizontal orientation.
        if (!_gameManager.verticalOrientation) {
            objectTransform.transform.Rotate(0.0f, 0.0f, 90.0f);
        }
    }
}
