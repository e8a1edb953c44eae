using System;
using UnityEngine;

namespace CyteNo.Identity
{
    /// <summary>
    /// One achievement as set in the scene (name, description, target, order, images) with the
    /// player's progress towards its target. It is unlocked once the progress reaches the target.
    /// </summary>
    [Serializable]
    public class Achievement
    {
        public string Name;
        public string Description;
        public bool Secret;
        public float Target = 1f;
        public int SortOrder;
        public Sprite LockedImage;
        public Sprite UnlockedImage;

        [NonSerialized]
        private float progress;

        public float Progress
        {
            get { return progress; }
        }

        public bool Unlocked
        {
            get { return progress >= Target; }
        }

        /// <summary>
        /// Progress stays between 0 and the target.
        /// </summary>
        public void SetProgress(float newProgress)
        {
            progress = Mathf.Clamp(newProgress, 0f, Target);
        }

        /// <summary>
        /// The description with every letter and digit hidden, for secret achievements.
        /// </summary>
        public string GetCensoredDescription()
        {
            return System.Text.RegularExpressions.Regex.Replace(Description ?? "", "[A-Za-z0-9]", "?");
        }
    }
}
