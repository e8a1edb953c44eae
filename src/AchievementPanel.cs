/*
 * Fills one achievement list entry: the name, a censored description when the achievement is
 * secret, a progress count for multi-step targets, and an image and background color chosen by
 * unlocked state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour
{
    public Color unlockedColor;
    public Color lockedColor;
    public Image background;
    public Text achievementName;
    public Text description;
    public Text progress;
    public Image image;

    public void UpdateValues(CyteNo.Identity.Achievement achievement)
    {
        achievementName.text = achievement.Name;
        description.text = (achievement.Secret == true) ? achievement.GetCensoredDescription() : achievement.Description;
        // Progress text is set only for targets above 1. For example, Progress 3 with Target 10
        // shows "3/10". Otherwise the text keeps whatever the prefab already had.
        if (achievement.Target > 1f)
        {
            progress.text = achievement.Progress + "/" + achievement.Target;
        }
        image.sprite = (achievement.Unlocked == true) ? achievement.UnlockedImage : achievement.LockedImage;
        if (achievement.Unlocked)
        {
            background.color = unlockedColor;
        }
        else
        {
            background.color = lockedColor;
        }
    }
}
