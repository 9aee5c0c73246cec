using Lanravex.Levels.Core;
using Lanravex.Progress;
using Lanravex.UI.Scroll;
using UnityEngine;

namespace Lanravex.Levels.Selector {

    /// <summary>
    /// Creates the button of item index, the level index + 1 of the current level's pack, under
    /// parent. callback must implement LevelButtonCallback.
    /// </summary>
    public class LevelButtonInstantiator : ItemInstantiator {

        public GameObject levelButtonPrefab;
        public AbstractProgress progress;
        public LevelButtonCustomizer customizer;
        public MonoBehaviour callback;

        private LevelId currentLevelId;

        public void SetCurrentLevel(LevelId levelId) {
            currentLevelId = levelId;
        }

        public override GameObject Instantiate(int index) {
            LevelId levelId = new LevelId(currentLevelId.packNo, index + 1);
            GameObject instance = Instantiate(levelButtonPrefab, parent.transform);
            LevelButton levelButton = instance.GetComponent<LevelButton>();
            levelButton.Setup(levelId, GetState(levelId), (LevelButtonCallback) callback);
            customizer.Customize(levelButton, currentLevelId);
            return instance;
        }

        /// <summary>
        /// UNLOCKABLE is the level after the last unlocked one.
        /// </summary>
        private LevelState GetState(LevelId levelId) {
            if (progress.IsLevelCompleted(levelId)) return LevelState.COMPLETED;
            if (progress.IsLevelUnlocked(levelId)) return LevelState.UNLOCKED;
            if (progress.IsLevelUnlocked(levelId.Previous())) return LevelState.UNLOCKABLE;
            return LevelState.LOCKED;
        }

    }

}
