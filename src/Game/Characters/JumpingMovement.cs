/*
 * Plans a single jump to the adjacent slot in the given direction. An empty slot gives one
 * jumpToFall leg, and a free platform gives one jump leg. An occupied platform gives a
 * jumpToBounce leg followed by bounce legs that continue in the same direction until a leg ends on
 * a slot with no character. There is no travel distance, so a jump always starts with exactly one
 * slot of movement.
 */
using System.Collections.Generic;
using Lanravex.Data.Spatial;
using Game.Assets;
using Game.Moves;
using Game.Slots;

namespace Game.Characters
{
    public class JumpingMovement : CharacterMovement
    {
        public LegConfiguration legCfg;

        public float jumpDuration;
        public float jumpToBounceDuration;
        public float jumpToFallDuration;
        public float bounceToBounceDuration;
        public float bounceToGroundDuration;
        public float bounceToFallDuration;

        public override List<Leg> CreateLegs(Slot fromSlot, Direction direction)
        {
            var legs = new List<Leg>();
            var nextSlot = fromSlot.GetNeighborInDirection(direction);

            // The platform check comes first, so a slot without a platform counts as a fall
            // whatever else is there.
            if (!nextSlot.HasPlatform())
            {
                legs.Add(new Leg(legCfg.jumpToFall, fromSlot, nextSlot, jumpToFallDuration));
            }
            else if (nextSlot.HasCharacter())
            {
                legs.Add(new Leg(legCfg.jumpToBounce, fromSlot, nextSlot, jumpToBounceDuration));
                var currentSlot = nextSlot;

                // Each pass adds one bounce leg. A bounce to a slot without a platform is a fall
                // and one to a free platform is a landing; both end the loop because that slot has
                // no character.
                while (currentSlot.HasCharacter())
                {
                    nextSlot = currentSlot.GetNeighborInDirection(direction);

                    if (!nextSlot.HasPlatform())
                    {
                        legs.Add(new Leg(legCfg.bounceToFall, currentSlot, nextSlot, bounceToFallDuration));
                    }
                    else if (nextSlot.HasCharacter())
                    {
                        legs.Add(new Leg(legCfg.bounceToBounce, currentSlot, nextSlot, bounceToBounceDuration));
                    }
                    else
                    {
                        legs.Add(new Leg(legCfg.bounceToGround, currentSlot, nextSlot, bounceToGroundDuration));
                    }

                    currentSlot = nextSlot;
                }
            }
            else
            {
                legs.Add(new Leg(legCfg.jump, fromSlot, nextSlot, jumpDuration));
            }

            return legs;
        }
    }
}
