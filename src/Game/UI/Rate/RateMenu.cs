/*
 * Asks for a rating after chosen levels. It is shown only for a listed level, on its first
 * completion, while the game is unrated. Declining and rating both log the choice and move to the
 * next level. Rating also opens the external rating flow, whose callback grants coins once.
 */
using System.Linq;
using Lanravex.Assets.Core;
using Lanravex.Externals;
using Lanravex.Levels.Core;
using Lanravex.UI.Core;
using Game.Levels;
using Game.Persistence;
using Game.Tracking;
using Game.UI.Common;
using Game.UI.Game;

namespace Game.UI.Rate {
    public class RateMenu : Menu {
        public External external;
        public LevelId[] showAfterLevels;
        public GameAnalytics analytics;
        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public Progress progress;
        public IntegerAsset rewardAmount;
        public CoinInventory coinInventory;

        public bool ShouldBeDisplayed(LevelId levelCompleted) {
            // Linq Contains uses LevelId equality, so a listed id matches any equal id, not just
            // the same instance.
            return showAfterLevels.Contains(levelCompleted) &&
                   !progress.HasRatedGame() &&
                   progress.WasFirstCompletion();
        }

        public void DeclineClicked() {
            analytics.RateNo(currentLevel.id);
            NextLevel();
        }

        private void NextLevel() {
            levelStarter.ChangeToNextLevel();
            menus.Transition<GameMenu>(null);
        }

        public void RateClicked() {
            analytics.RateYes(currentLevel.id);
            external.Rate(ReturnedAfterRatingGame);
            // The next level is started here right after requesting the rating, not from the
            // return callback.
            NextLevel();
        }

        /// <summary>
        /// Guarded by the rated flag, so the reward is paid once even if the callback runs more
        /// than once.
        /// </summary>
        public void ReturnedAfterRatingGame() {
            if (!progress.HasRatedGame()) {
                progress.SetGameRated();
                progress.AddCoins(rewardAmount.value);
                coinInventory.AnimateIfCoinsChanged();
            }
        }
    }
}
