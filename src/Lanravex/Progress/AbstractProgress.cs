using Lanravex.Levels.Core;
using UnityEngine;

namespace Lanravex.Progress {

    /// <summary>
    /// The player's progress as the framework components (level selector, ads, social media) see it.
    /// </summary>
    public abstract class AbstractProgress : MonoBehaviour {

        public abstract bool HasVisitedFacebookPage();

        public abstract bool HaveAdsBeenRemoved();

        public abstract bool IsLevelCompleted(LevelId levelId);

        public abstract bool IsLevelUnlocked(LevelId levelId);

    }

}
