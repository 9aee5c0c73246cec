/*
 * Menu offered after death, with an undo that returns to the game menu or a full restart of the
 * level.
 */
using Lanravex.UI.Core;
using Game.Levels;
using Game.UI.Game;
using Game.Undos;

namespace Game.UI.Death
{
    public class DeathMenu : Menu
    {

        public LevelStarter levelStarter;
        public UndoManager undoManager;

        public void UndoClicked()
        {
            // The undo runs before the transition, so the game menu comes back on the undone
            // state.
            undoManager.Undo();
            menus.Transition<GameMenu>();
        }

        public void RestartClicked()
        {
            levelStarter.Restart();
        }

    }
}
