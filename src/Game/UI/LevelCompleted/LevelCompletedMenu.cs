/*
 * Shown after a level is completed. The coin earnings panel and the coin particle flow appear only
 * when progress reports a first completion. The flow is cleaned up as the menu starts appearing
 * and is started once the transition is done. Next level goes through the ad menu first. Proceed
 * then picks the rate menu, the sale menu or the next level, in that order. The compliment text
 * advances after the menu has left.
 */
using Lanravex.Ads.Interstitials;
using Lanravex.Assets.Texts.Components;
using Lanravex.Data.Events;
using Lanravex.Levels.Core;
using Lanravex.Particles;
using Lanravex.UI.Core;
using Game.Levels;
using Game.Persistence;
using Game.UI.Common;
using Game.UI.Game;
using Game.UI.Rate;
using Game.UI.Sale;
using UnityEngine;

namespace Game.UI.LevelCompleted {
    public class LevelCompletedMenu : Menu {
        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public Progress progress;
        public CoinInventory coinInventory;
        public GameObject earnedCoins;
        public SeriesText levelCompletedCompliment;
        public ParticleFlowConfiguration coinFlow;

        public override void TransitionInStarting() {
            earnedCoins.SetActive(ShouldShowEarnings());
            // The flow is cleaned up here and started only in TransitionInDone, after the menu is
            // fully in.
            coinFlow.CleanUp();
        }

        private bool ShouldShowEarnings() {
            return progress.WasFirstCompletion();
        }

        public override void TransitionInDone() {
            if (ShouldShowEarnings()) {
                coinInventory.AnimateIfCoinsChanged();
                coinFlow.StartFlow();
            }
        }

        public override void TransitionOutDone() {
            levelCompletedCompliment.Next();
        }

        public void NextLevelClicked() {
            // Proceed is handed to the ad menu as its continuation rather than called directly
            // here.
            menus.Get<AdMenu>().ConsiderTransition(CallbackOnce.of(Proceed));
        }

        private void Proceed() {
            var levelId = currentLevel.id;
            var saleMenu = menus.Get<SaleMenu>();
            var rateMenu = menus.Get<RateMenu>();
            // The rate menu takes priority. If a level is listed for both the rate and the sale
            // menus, only the rate menu shows after that completion.
            if (rateMenu.ShouldBeDisplayed(levelId))
                menus.Transition(rateMenu, null);
            else if (saleMenu.ShouldBeDisplayed(levelId))
                menus.Transition(saleMenu, null);
            else {
                // The level changes before the game menu appears, so the game menu opens on the
                // next level.
                levelStarter.ChangeToNextLevel();
                menus.Transition<GameMenu>(null);
            }
        }
    }
}
