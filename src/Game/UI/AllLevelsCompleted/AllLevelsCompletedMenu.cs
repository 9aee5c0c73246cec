/*
 * Menu shown after the final level. On a first completion it reveals the earned coins, and once
 * the transition ends it animates the coin counter and starts the coin particle flow.
 */
using Lanravex.Particles;
using Lanravex.UI.Core;
using Lanravex.UI.Positioning;
using Game.Audio;
using Game.Levels;
using Game.Persistence;
using Game.UI.Common;
using Game.UI.Main;
using UnityEngine;

namespace Game.UI.AllLevelsCompleted
{
    public class AllLevelsCompletedMenu : Menu
    {

        public LevelStarter levelStarter;
        public Progress progress;
        public GameObject earnedCoins;
        public CoinInventory coinInventory;
        public ParticleFlowConfiguration coinFlow;
        public DependentPosition[] dependents;
        public GameFx fx;

        public override void TransitionInStarting()
        {
            earnedCoins.SetActive(ShouldShowEarnings());
            // Clears the coin flow and refreshes the dependent positions before the menu slides
            // in.
            coinFlow.CleanUp();
            foreach (DependentPosition dependent in dependents)
            {
                dependent.Refresh();
            }
        }

        private bool ShouldShowEarnings()
        {
            return progress.WasFirstCompletion();
        }

        public override void TransitionInDone()
        {
            fx.Play(fx.allLevelsCompleted);
            // This is the same check as in TransitionInStarting, so the coin animation runs only
            // when the earnings panel was shown.
            if (ShouldShowEarnings())
            {
                coinInventory.AnimateIfCoinsChanged();
                coinFlow.StartFlow();
            }
        }

        public void MenuClicked()
        {
            // The main menu is refreshed after the restart so that it reflects the restarted level
            // before it is shown.
            levelStarter.RestartLastLevel();
            menus.Get<MainMenu>().RefreshForCurrentLevel();
            menus.Transition<MainMenu>();
        }

    }
}
