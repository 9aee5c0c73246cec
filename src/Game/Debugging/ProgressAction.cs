/*
 * Enumerates the debug actions on stored progress, with NONE as the choice that does nothing.
 */
namespace Game.Debugging {
    public enum ProgressAction {
        NONE,
        CLEAR_FILES,
        CLEAR_PLAYER_PREFS,
        CLEAR_ALL,
        UNLOCK_LEVELS,
        TEST_VIEWS
    }
}
