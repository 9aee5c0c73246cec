/*
 * Offers a purchase after chosen levels, on their first completion. As the menu appears, its text
 * is filled with the current level number. A successful purchase animates the coin count and moves
 * on to the next level, and declining moves on directly. Only a success handler is passed to the
 * purchase.
 */
using System.Linq;
using Lanravex.Assets.Texts.Components;
using Lanravex.IAP;
using Lanravex.Levels.Core;
using Lanravex.UI.Core;
using Game.Levels;
using Game.Persistence;
using Game.UI.Common;
using Game.UI.Game;

namespace Game.UI.Sale {
    public class SaleMenu : Menu {
        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public CoinInventory coinInventory;
        public Purchases purchases;
        public Purchase purchase;
        public Progress progress;
        public LevelId[] showAfterLevels;
        public LocalizedTemplateText levelsCompletedText;

        public bool ShouldBeDisplayed(LevelId levelCompleted) {
            return showAfterLevels.Contains(levelCompleted) && progress.WasFirstCompletion();
        }

        public override void TransitionInStarting() {
            // Uses the completed level's number, for example completing level 10 fills in 10.
            levelsCompletedText.Populate(currentLevel.id.levelNo);
        }

        public void PurchaseClicked() {
            // The menu advances only through PurchaseSuccessful or DeclineClicked.
            purchases.InitiatePurchase(purchase, ResultCallbacks.SuccessOnly(PurchaseSuccessful));
        }

        private void PurchaseSuccessful() {
            coinInventory.AnimateIfCoinsChanged();
            NextLevel();
        }

        private void NextLevel() {
            levelStarter.ChangeToNextLevel();
            menus.Transition<GameMenu>(null);
        }

        public void DeclineClicked() {
            NextLevel();
        }
    }
}
