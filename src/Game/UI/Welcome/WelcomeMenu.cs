/*
 * Play activates the tutorial pointer before entering the game menu.
 */
using Lanravex.UI.Core;
using Game.Levels;
using Game.UI.Game;

namespace Game.UI.Welcome {
    public class WelcomeMenu : Menu {
        public LevelStarter levelStarter;

        public void PlayClicked() {
            levelStarter.ActivateTutorialPointer();
            menus.Transition<GameMenu>(null);
        }
    }
}
