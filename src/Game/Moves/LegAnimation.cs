using Game.Characters;
using Game.Slots;

namespace Game.Moves {
    // A leg is a segment of the move that the Character is executing.
    public interface LegAnimation {
        // Animates the Character from one slot to another using a progress from 0 to 1.
        void Apply(Character character,
            Slot from, Slot to, float progress);

        /// <summary>
        /// Reports which segment kind this animation plays, so callers can choose behaviour per
        /// leg.
        /// </summary>
        LegType Type();
    }
    /// <summary>
    /// Legs are grouped by movement mode: turning, walking, flying, bouncing, jumping, then
    /// reaching the goal.
    /// </summary>
    public enum LegType {
        ROTATION,
        
        WALK,
        STOP,
        
        /// <summary>
        /// Names ending in _TO_ mark a transition leg from one movement mode into the next.
        /// </summary>
        GROUND_TO_FALL,
        TAKE_OFF,
        FLY,
        LAND,
        FLY_TO_FALL,
        
        FLY_TO_BOUNCE,
        BOUNCE_TO_GROUND,
        BOUNCE_TO_BOUNCE,
        BOUNCE_TO_FALL,
        
        JUMP,
        JUMP_TO_BOUNCE,
        JUMP_TO_FALL,
        
        GOAL_REACHED,
    }
}
