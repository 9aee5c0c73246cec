using Game.Coins;
using Lanravex.Levels.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Levels.Selector {

    /// <summary>
    /// A level's button in the selector. Completed and unlocked levels start on press, an unlockable
    /// one goes through its CoinAction, a locked one does nothing.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class LevelButton : MonoBehaviour {

        public Image decoration;

        private LevelId levelId;
        private LevelState state;

        public void Setup(LevelId levelId, LevelState state, LevelButtonCallback callback) {
            this.levelId = levelId;
            this.state = state;
            Button button = GetComponent<Button>();
            if (state == LevelState.UNLOCKABLE) {
                CoinAction coinAction = GetComponent<CoinAction>();
                coinAction.action.AddListener(() => callback.LevelUnlocked(levelId));
                button.onClick.AddListener(coinAction.Trigger);
            } else if (state != LevelState.LOCKED) {
                button.onClick.AddListener(() => callback.StartOrResumeLevel(levelId));
            }
        }

        public LevelId GetLevelId() {
            return levelId;
        }

        public LevelState GetState() {
            return state;
        }

    }

}
