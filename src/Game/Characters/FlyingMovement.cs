/*
 * Plans a flight as a list of legs: a take-off in place, then flight legs across slots, then an
 * ending picked by the last slot reached. Only the slot reached by the final step is checked for a
 * platform or character; the slots before it are checked only for existing as neighbors. Reaching
 * no neighbor at any point ends the plan with a fall leg where the flyer is. Landing on an
 * occupied slot starts a chain of bounce legs that continue from character to character. For
 * example, with travelDistance 3 from A over B and C to an empty platform D, the legs are take-off
 * at A, fly A to B, fly B to C, fly C to D, land at D.
 */
using System.Collections.Generic;
using Lanravex.Data.Spatial;
using Game.Assets;
using Game.Moves;
using Game.Slots;

namespace Game.Characters
{
    public class FlyingMovement : CharacterMovement
    {
        public int travelDistance;

        public LegConfiguration legCfg;

        public float takeOffDuration;
        public float flyDuration;
        public float landDuration;
        public float fallDuration;
        public float flyToBounceDuration;
        public float bounceToBounceDuration;
        public float bounceToGroundDuration;
        public float bounceToFallDuration;

        /// <summary>
        /// Stores the number of slots the flight covers, counting the final step.
        /// </summary>
        protected FlyingMovement(int travelDistance)
        {
            this.travelDistance = travelDistance;
        }

        public override List<Leg> CreateLegs(Slot fromSlot, Direction direction)
        {
            var legs = new List<Leg>();

            var currentSlot = fromSlot;
            legs.Add(new Leg(legCfg.takeOff, fromSlot, fromSlot, takeOffDuration));

            Slot nextSlot;
            // Runs travelDistance - 1 steps, leaving the last step for the platform and character
            // checks below; a distance of 1 skips the loop entirely.
            for (var i = 0; i < travelDistance - 1; i += 1)
            {
                nextSlot = currentSlot.GetNeighborInDirection(direction);

                if (nextSlot == null)
                {
                    legs.Add(new Leg(legCfg.flyToFall, currentSlot, currentSlot, fallDuration));
                    return legs;
                }

                legs.Add(new Leg(legCfg.fly, currentSlot, nextSlot, flyDuration));

                currentSlot = nextSlot;
            }

            // The final step decides how the flight ends: a fall in place, a fly-then-fall, a
            // fly-then-land, or a bounce chain.
            nextSlot = currentSlot.GetNeighborInDirection(direction);

            if (nextSlot == null)
            {
                legs.Add(new Leg(legCfg.flyToFall, currentSlot, currentSlot, fallDuration));
            }
            else if (!nextSlot.HasPlatform())
            {
                legs.Add(new Leg(legCfg.fly, currentSlot, nextSlot, flyDuration));
                legs.Add(new Leg(legCfg.flyToFall, nextSlot, nextSlot, fallDuration));
            }
            else if (!nextSlot.HasCharacter())
            {
                legs.Add(new Leg(legCfg.fly, currentSlot, nextSlot, flyDuration));
                legs.Add(new Leg(legCfg.land, nextSlot, nextSlot, landDuration));
            }
            else
            {
                // The flyToBounce leg carries the flyer onto the occupied slot; the loop below
                // then bounces onward in the same direction.
                legs.Add(new Leg(legCfg.flyToBounce, currentSlot, nextSlot, flyToBounceDuration));
                currentSlot = nextSlot;

                // Each pass adds one bounce leg; the chain stops after the first leg that ends on
                // a slot with no character, whether that is a ground landing or a fall.
                while (currentSlot.HasCharacter())
                {
                    nextSlot = currentSlot.GetNeighborInDirection(direction);

                    if (nextSlot.HasCharacter())
                    {
                        legs.Add(new Leg(legCfg.bounceToBounce, currentSlot, nextSlot, bounceToBounceDuration));
                    }
                    else if (nextSlot.HasPlatform())
                    {
                        legs.Add(new Leg(legCfg.bounceToGround, currentSlot, nextSlot, bounceToGroundDuration));
                    }
                    else
                    {
                        legs.Add(new Leg(legCfg.bounceToFall, currentSlot, nextSlot, bounceToFallDuration));
                    }

                    currentSlot = nextSlot;
                }
            }

            return legs;
        }
    }
}
