/*
 * Holds the per-termite state that the movement and collision scripts read and write: spawn side,
 * poison and boost flags, arrival on screen, and a cooldown after eating.
 */
using UnityEngine;

public class EnemyTermite : MonoBehaviour {

    public string spawnSide;
    public float defaultLockedOnCoolDownTimer = 2.0f;
    public float lockedOnCoolDownTimer;
    public bool isPoisoned;
    public bool hasEnergyBoost;
    public bool reachedScreen;

    // Use this for initialization
    void Awake () {
        this.spawnSide = "down";
        this.lockedOnCoolDownTimer = 0.0f;
        this.isPoisoned = false;
        this.hasEnergyBoost = false;
        this.reachedScreen = false;
    }

    public void setLockedOnCoolDownTimer()
    {
        this.lockedOnCoolDownTimer = defaultLockedOnCoolDownTimer;
    }
}
