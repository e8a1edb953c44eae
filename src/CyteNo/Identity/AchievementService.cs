/*
 * Holds the achievements in a PlayerPrefsAchievementRepository, which loads saved progress into
 * the given objects when the service is built. Adding or setting progress changes only those
 * objects in memory; the commit methods write it to storage, and ResetAchievements zeroes and
 * writes every achievement at once.
 */
using System.Collections.Generic;

namespace CyteNo.Identity
{
    /// <summary>
    /// The scene's achievements with the saved progress laid over them. Adding or setting progress
    /// returns true only in the call that unlocks an achievement; progress is saved on commit.
    /// </summary>
    public class AchievementService
    {
        private readonly AchievementRepository repository;

        public AchievementService(List<Achievement> achievements)
        {
            repository = new PlayerPrefsAchievementRepository(achievements);
        }

        public bool AddProgressToAchievement(string name, float amount)
        {
            Achievement achievement = repository.GetByName(name);
            // Unknown names give false. With target 10 and progress 8, adding 5 clamps progress to
            // 10 and returns true; any later call on it returns false.
            return achievement != null && SetProgress(achievement, achievement.Progress + amount);
        }

        public bool SetProgressToAchievement(string name, float newProgress)
        {
            Achievement achievement = repository.GetByName(name);
            return achievement != null && SetProgress(achievement, newProgress);
        }

        public void CommitAchievementProgress()
        {
            foreach (Achievement achievement in repository.All())
            {
                repository.Save(achievement);
            }
        }

        public void CommitAchievementProgress(string name)
        {
            Achievement achievement = repository.GetByName(name);
            if (achievement != null)
            {
                repository.Save(achievement);
            }
        }

        public void ResetAchievements()
        {
            foreach (Achievement achievement in repository.All())
            {
                achievement.SetProgress(0);
                repository.Save(achievement);
            }
        }

        /// <summary>
        /// A new list on each call, holding the same achievement objects.
        /// </summary>
        public List<Achievement> GetAchievements()
        {
            return repository.All();
        }

        public Achievement GetAchievementByName(string name)
        {
            return repository.GetByName(name);
        }

        /// <summary>
        /// An unlocked achievement is left untouched, so its progress cannot be lowered once the
        /// target is reached and the unlock is reported only once.
        /// </summary>
        private static bool SetProgress(Achievement achievement, float newProgress)
        {
            if (achievement.Unlocked)
            {
                return false;
            }
            achievement.SetProgress(newProgress);
            return achievement.Unlocked;
        }
    }
}
