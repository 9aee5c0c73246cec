/*
 * Plans a walk as up to travelDistance single-slot steps in one direction. Each step stops early
 * when a wall blocks the way or the next slot holds a character, and ends with a fall when the
 * next slot has no platform. The wall check comes before any look at the neighbor, so a wall stops
 * the walk whatever lies beyond it. With travelDistance 2 and clear ground, the result is walk A
 * to B, then walk B to C.
 */
using System.Collections.Generic;
using Lanravex.Data.Spatial;
using Game.Assets;
using Game.Moves;
using Game.Slots;

namespace Game.Characters
{
    public class GroundMovement : CharacterMovement
    {
        public int travelDistance;

        public LegConfiguration legCfg;

        public float walkDuration;
        public float stopDuration;
        public float fallDuration;

        public override List<Leg> CreateLegs(Slot fromSlot, Direction direction)
        {
            var legs = new List<Leg>();

            var currentSlot = fromSlot;
            for (var i = 0; i < travelDistance; i += 1)
            {
                var nextSlot = currentSlot.GetNeighborInDirection(direction);

                // A blocked step yields a stop leg that still targets the neighbor, and no further
                // legs follow.
                if (currentSlot.HasWallInDirection(direction))
                {
                    legs.Add(new Leg(legCfg.stop, currentSlot, nextSlot, stopDuration));
                    return legs;
                }

                // Stepping off the edge of the platforms still adds the walk leg, then a fall leg
                // in place at the empty slot.
                if (!nextSlot.HasPlatform())
                {
                    legs.Add(new Leg(legCfg.walk, currentSlot, nextSlot, walkDuration));
                    legs.Add(new Leg(legCfg.groundToFall, nextSlot, nextSlot, fallDuration));
                    return legs;
                }

                // An occupied slot stops the walker before it enters, so the walker stays where it
                // is.
                if (nextSlot.HasCharacter())
                {
                    legs.Add(new Leg(legCfg.stop, currentSlot, nextSlot, stopDuration));
                    return legs;
                }

                // We know for sure we're moving to an existing neighbor platform now

                legs.Add(new Leg(legCfg.walk, currentSlot, nextSlot, walkDuration));
                currentSlot = nextSlot;
            }

            return legs;
        }
    }
}
