/*
 * Unlocks time-based achievements through AchievementController. Start caches whether each one is
 * already unlocked, and the cached flags keep each from being granted more than once.
 * CheckAchievements compares the game manager's total time against thresholds, some tied to the
 * Difficulty preference and some to no item having been hit. CheckDeathAchievements updates a
 * streak of long runs and a one-minute finish.
 */
using UnityEngine;

public class TimeAchievements : MonoBehaviour
{
    private const string elapsedBasic30Title = "Half minute";
    private const string elapsedBasic90Title = "Harder than you think";
    private const string elapsedNoItems20Title = "Are you still there?";
    private const string elapsedNoItems80Title = "The One";

    private const string elapsedNormal120Title = "Two minutes to win it";
    private const string elapsedHard90Title = "Clock watcher";
    private const string elapsedInsane50Title = "Warning: experts only";

    private GameManager _gameManager;
    private AchievementController achievementController;
    private bool elapsedBasic30;
    private bool elapsedBasic90;
    private bool elapsedNoItems20;
    private bool elapsedNoItems80;
    private bool elapsedNormal120;
    private bool elapsedHard90;
    private bool elapsedInsane50;

    // Start is called before the first frame update
    void Start ()
    {
        _gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
        achievementController = GameObject.Find ("AchievementController").GetComponent<AchievementController> ();
        // Cached flags skip achievements that are already unlocked, avoiding repeated progress
        // calls.
        this.elapsedBasic30 = achievementController.GetAchievementByName (elapsedBasic30Title).Unlocked;
        this.elapsedBasic90 = achievementController.GetAchievementByName (elapsedBasic90Title).Unlocked;
        this.elapsedNoItems20 = achievementController.GetAchievementByName (elapsedNoItems20Title).Unlocked;
        this.elapsedNoItems80 = achievementController.GetAchievementByName (elapsedNoItems80Title).Unlocked;
        this.elapsedNormal120 = achievementController.GetAchievementByName (elapsedNormal120Title).Unlocked;
        this.elapsedHard90 = achievementController.GetAchievementByName (elapsedHard90Title).Unlocked;
        this.elapsedInsane50 = achievementController.GetAchievementByName (elapsedInsane50Title).Unlocked;
    }

    public void CheckAchievements ()
    {
        // Each else-if pair grants at most one achievement per call. Example: at 95 seconds with
        // both locked, the 30-second one is granted on this call and the 90-second one on the next
        // call.
        if (_gameManager.TotalTime >= 30.0f && !this.elapsedBasic30) {
            this.elapsedBasic30 = true;
            achievementController.SetProgressToAchievement (elapsedBasic30Title, 1.0f);
        } else if (_gameManager.TotalTime >= 90.0f && !this.elapsedBasic90) {
            this.elapsedBasic90 = true;
            achievementController.SetProgressToAchievement (elapsedBasic90Title, 1.0f);
        }  
        // These thresholds count only while the game manager reports that no item has been hit.
        if (!_gameManager.HitItem) {
            if (_gameManager.TotalTime >= 20.0f && !this.elapsedNoItems20) {
                this.elapsedNoItems20 = true;
                achievementController.SetProgressToAchievement (elapsedNoItems20Title, 1.0f);
            } else if (_gameManager.TotalTime >= 80.0f && !this.elapsedNoItems80) {
                this.elapsedNoItems80 = true;
                achievementController.SetProgressToAchievement (elapsedNoItems80Title, 1.0f);
            }  
        }
        // Difficulty is read from player preferences on every call, and any value other than the
        // three listed unlocks nothing here.
        switch (PlayerPrefs.GetString ("Difficulty")) {
            case "Normal":
                if(_gameManager.TotalTime >= 120.0f && !this.elapsedNormal120)
                {
                    this.elapsedNormal120 = true;
                    achievementController.SetProgressToAchievement (elapsedNormal120Title, 1.0f);
                }
                break;


            case "Hard":
                if(_gameManager.TotalTime >= 90.0f && !this.elapsedHard90)
                {
                    this.elapsedHard90 = true;
                    achievementController.SetProgressToAchievement (elapsedHard90Title, 1.0f);
                }
                break;

            case "Insane":
                if(_gameManager.TotalTime >= 50.0f && !this.elapsedInsane50)
                {
                    this.elapsedInsane50 = true;
                    achievementController.SetProgressToAchievement (elapsedInsane50Title, 1.0f);
                }
                break;
        }
    }

    public void CheckDeathAchievements ()
    {
        // Until the achievement unlocks, a run of at least 30 seconds adds one to the streak and a
        // shorter run resets its progress to zero.
        CyteNo.Identity.Achievement winningStreak = achievementController.GetAchievementByName ("Winning streak");
        if (!winningStreak.Unlocked) {
            if (_gameManager.TotalTime >= 30.0f)
                achievementController.AddProgressToAchievement ("Winning streak", 1.0f);
            else
                winningStreak.SetProgress (0.0f);
        }
        // Floor makes this match any death from 60 up to just under 61 seconds: 60.7 counts and
        // 59.9 does not.
        if (Mathf.Floor (_gameManager.TotalTime) == 60.0f)
            achievementController.AddProgressToAchievement ("One minute wonder", 1.0f);
    }
}
