/*
 * Offers to skip a level the player keeps restarting. Skipping marks the level skipped, logs it,
 * advances to the next level and returns to the game menu. Restart confirms the restart through
 * the level starter.
 */
using Lanravex.UI.Core;
using Game.Levels;
using Game.Persistence;
using Game.Tracking;
using Game.UI.Game;

namespace Game.UI.SkipLevel {
    public class SkipLevelMenu : Menu {
        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public Progress progress;
        public int restartsBeforeDisplaying;
        public GameAnalytics analytics;

        public bool ShouldBeDisplayed() {
            // With restartsBeforeDisplaying 3, the menu shows at restarts 0, 3, 6 and so on. The
            // value must not be zero, since modulo by zero throws. Completed levels and the last
            // level never show it.
            return currentLevel.restarts % restartsBeforeDisplaying == 0 &&
                   !progress.IsLevelCompleted(currentLevel.id) &&
                   !progress.IsLastLevel(currentLevel.id);
        }

        public void RestartClicked() {
            levelStarter.ConfirmRestart();
        }

        public void SkipTriggered() {
            var skippedLevelId = currentLevel.id;
            progress.SkipLevel(skippedLevelId);
            analytics.LevelSkipped(skippedLevelId, GameAnalytics.MENU_SKIP);
            levelStarter.ChangeToNextLevel();
            menus.Transition<GameMenu>(null);
        }
    }
}
