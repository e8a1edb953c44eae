/*
 * Builds the achievement list UI and passes progress changes to an achievement service built from
 * the list given to InitializeAchievements. Start looks up an optional sound-effects audio source
 * and an optional flash panel controller by scene object name. Every public method except Start
 * uses the service, so InitializeAchievements must run first. When adding or setting progress
 * returns true, AchievementEarned plays a sound, shows a banner and commits that achievement's
 * progress.
 */
using UnityEngine;
using System.Collections.Generic;
using CyteNo.Identity;

public class AchievementController : MonoBehaviour
{
    public GameObject AchievementList;
    public GameObject AchievementPanel;

    public AudioClip earnedSound;

    private AudioSource soundEffectsAudioSource;
    /// <summary>
    /// Null until InitializeAchievements runs. Calling that method again replaces it with a new
    /// service built from the new list.
    /// </summary>
    private CyteNo.Identity.AchievementService achievementService;
    private FlashPanelController flashPanelController;

    private void Start()
    {
        // GameObject.Find returns null when no active object has this exact name. Both lookups
        // allow that, and the feedback code checks for null later.
        var soundEffects = GameObject.Find("Sound Effects Audio Source");
        if (soundEffects != null)
        {
            soundEffectsAudioSource = soundEffects.GetComponent<AudioSource>();
        }

        var FlashPanelManager = GameObject.Find("Flash Panel Manager");
        if (FlashPanelManager != null)
        {
            flashPanelController = FlashPanelManager.GetComponent<FlashPanelController>();
        }
    }

    public void InitializeAchievements(List<CyteNo.Identity.Achievement> achievements)
    {
        achievementService = new AchievementService(achievements);
    }

    public void ShowAchievementList()
    {
        Transform panelsTransform = AchievementList.transform.FindChild("Viewport/Content");

        // The row height scales with screen height: 120 at 500 px tall and 240 at 1000 px.
        // Dividing by 500f keeps the division in floating point.
        var height = 60 * 2 * (Screen.height / 500f);

        List<CyteNo.Identity.Achievement> achievements = achievementService.GetAchievements();

        // Sorts the returned list in place by ascending SortOrder before the panels are built.
        achievements.Sort(delegate(CyteNo.Identity.Achievement achievementA, CyteNo.Identity.Achievement achievementB)
        {
            return achievementA.SortOrder.CompareTo(achievementB.SortOrder);
        });

        // x is a running offset that drops by two row heights for each panel. With height 120, the
        // first panel gets offsetMax.y -120 and x ends at -240. The second panel gets -360.
        float x = 0;
        foreach (CyteNo.Identity.Achievement achievement in achievements)
        {
            GameObject panel = Instantiate(AchievementPanel);
            panel.GetComponent<AchievementPanel>().UpdateValues(achievement);
            RectTransform rect = panel.GetComponent<RectTransform>();
            rect.SetParent(panelsTransform);
            // Each new panel becomes the first sibling, so the hierarchy order is the reverse of
            // the sorted order.
            rect.SetAsFirstSibling();
            x -= height;
            rect.offsetMin = new Vector2(0, 0);
            rect.offsetMax = new Vector2(0, x);
            // sizeDelta is applied after the offsets, so it sets the final size of the rect.
            rect.sizeDelta = new Vector2(1, height);
            // SetParent keeps the world position by default, which can change the local scale, so
            // the scale is reset to 1.
            rect.localScale = new Vector3(1, 1, 1);
            x -= height;
        }
        
        // After n panels, x is -2·n·height, so the content height is n·height. For example, 3
        // panels at height 120 give 360.
        panelsTransform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, -x/2);
    }

    /// <summary>
    /// The sound and banner are only shown when the flash panel manager was found, the sound also
    /// needs the audio source. Progress is committed either way.
    /// </summary>
    private void AchievementEarned(string name)
    {
        if (flashPanelController != null)
        {
            if (soundEffectsAudioSource != null)
            {
                soundEffectsAudioSource.PlayOneShot(earnedSound);
            }
            // The name is shown in quotes and the banner stays up for 5 seconds.
            flashPanelController.ShowMessage("Completed \"" + name + "\"!", FlashPanel.MessageType.Success, 5f);
        }

        achievementService.CommitAchievementProgress(name);
    }

    public void AddProgressToAchievement(string achievementName, float progressAmount)
    {
        // Only a true result from the service runs the earned sound, banner and commit.
        if (achievementService.AddProgressToAchievement(achievementName, progressAmount))
        {
            AchievementEarned(achievementName);
        }
    }

    public void SetProgressToAchievement(string achievementName, float newProgress)
    {
        if (achievementService.SetProgressToAchievement(achievementName, newProgress))
        {
            AchievementEarned(achievementName);
        }
    }

    /// <summary>
    /// Commits all progress. AchievementEarned commits a single achievement by name.
    /// </summary>
    public void CommitAchievementProgress()
    {
        achievementService.CommitAchievementProgress();
    }

    public void ResetAchievements()
    {
        achievementService.ResetAchievements();
    }

    public void TestAddProgressToAchievement(string achievementName)
    {
        // Only runs when the API URL text contains "localhost". Random.Range with ints excludes
        // the maximum, so the amount is 1 to 4.
        if(Identity.ApiUrl.ToString().Contains("localhost"))
        {
            AddProgressToAchievement(achievementName, UnityEngine.Random.Range(1, 5));
        }
    }

    public int NumberOfAchievementsEarned()
    {
        int earnedCount = 0;
        foreach (CyteNo.Identity.Achievement achievement in achievementService.GetAchievements())
        {
            if (achievement.Unlocked)
            {
                earnedCount++;
            }
        }
        return earnedCount;
    }

    public int NumberOfAchievements()
    {
        return achievementService.GetAchievements().Count;
    }

    public bool AllUnlocked()
    {
        // Also true when there are no achievements, since 0 equals 0.
        return NumberOfAchievementsEarned() == NumberOfAchievements();
    }

    public CyteNo.Identity.Achievement GetAchievementByName(string achievementName)
    {
        return achievementService.GetAchievementByName(achievementName);
    }
}
