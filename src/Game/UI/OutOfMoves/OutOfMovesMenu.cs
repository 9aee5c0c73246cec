/*
 * Offers three ways on when moves run out. Undo reverts the last move and returns to the game.
 * Restart goes through the level starter. An extra move adds one move to the game menu's counter,
 * returns to it and records a coin-move event.
 */
using Lanravex.UI.Core;
using Game.Levels;
using Game.Tracking;
using Game.UI.Game;
using Game.Undos;

namespace Game.UI.OutOfMoves {
    public class OutOfMovesMenu : Menu {
        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public UndoManager undoManager;
        public GameAnalytics analytics;

        public void UndoClicked() {
            undoManager.Undo();
            menus.Transition<GameMenu>(null);
        }

        public void RestartClicked() {
            levelStarter.Restart();
        }

        public void ExtraMoveTriggered() {
            var gameMenu = menus.Get<GameMenu>();
            gameMenu.IncrementMovesLeft();
            menus.Transition(gameMenu, null);
            analytics.CoinMove(currentLevel.id);
        }
    }
}
