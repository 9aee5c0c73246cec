/*
 * Names the two animation states: idle, or in the middle of moving.
 */
namespace Game.Moves {
    internal enum AnimationPhase {
        IDLE,
        MOVING,
    }
}
