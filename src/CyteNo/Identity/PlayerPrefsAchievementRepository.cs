/*
 * Reads each achievement's stored progress once, in the constructor, and writes it back only when
 * Save is called.
 */
using System.Collections.Generic;
using System.Globalization;

namespace CyteNo.Identity
{
    /// <summary>
    /// Achievement progress kept in CyteNo.Identity.PlayerPrefs (there is no server route for
    /// achievements), laid over the achievements the scene defines.
    /// </summary>
    public class PlayerPrefsAchievementRepository : AchievementRepository
    {
        private readonly List<Achievement> achievements;

        public PlayerPrefsAchievementRepository(List<Achievement> achievements)
        {
            this.achievements = achievements;
            foreach (Achievement achievement in achievements)
            {
                float progress;
                // An absent or tampered value reads as an empty string, TryParse fails and leaves
                // 0, so the achievement starts locked; SetProgress also clamps a stored value
                // above the current target.
                float.TryParse(PlayerPrefs.GetString(Key(achievement)), NumberStyles.Float, CultureInfo.InvariantCulture, out progress);
                achievement.SetProgress(progress);
            }
        }

        public List<Achievement> All()
        {
            return new List<Achievement>(achievements);
        }

        public Achievement GetByName(string name)
        {
            // First match or null; two achievements with one name share a storage key.
            return achievements.Find(achievement => achievement.Name == name);
        }

        public bool Save(Achievement achievement)
        {
            // Invariant culture writes 0.5 as 0.5 on every locale, so the constructor can parse it
            // back.
            PlayerPrefs.SetString(Key(achievement), achievement.Progress.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        private static string Key(Achievement achievement)
        {
            return "achievement_" + achievement.Name;
        }
    }
}
