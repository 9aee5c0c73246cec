/*
 * The four level states; the level button customizer styles each one differently.
 */
namespace Lanravex.Levels.Core {
    public enum LevelState {
        COMPLETED, UNLOCKED, UNLOCKABLE, LOCKED
    }
}
