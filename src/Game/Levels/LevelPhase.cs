/*
 * Names the four phases a level can be in, starting from ongoing.
 */
namespace Game.Levels {
    internal enum LevelPhase {
        ONGOING,
        OUT_OF_MOVES,
        DEATH,
        LEVEL_COMPLETED,
    }
}
