/*
 * Plays a level's entrance animation. Every platform slot, any character standing on one, and
 * every wall is shrunk to zero and then grown back by an added scale animation. Each object's
 * start delay grows with its x + z, so the board rises as a diagonal wave from the lowest corner
 * to the highest, with random jitter added. StartAnimation first measures the x + z range over
 * platform slots and walls, then uses that range to compute each object's delay.
 */
using System;
using System.Linq;
using Lanravex.Data.Core;
using Lanravex.Animation;
using Lanravex.Extensions;
using Game.Slots;
using UnityEngine;

namespace Game.Levels
{
    public class LevelIntroAnimation : MonoBehaviour
    {
        /// <summary>
        /// Delay reached by objects at the far end of the x + z range, before jitter is added.
        /// </summary>
        public float delayMax;

        /// <summary>
        /// Random jitter added to every delay. The sum is clamped at zero, so negative jitter never
        /// yields a negative delay.
        /// </summary>
        public Span delayRandomness;
        public AnimationCurve scaleCurve;
        public float scaleDuration;

        public void StartAnimation(LevelPopulation population)
        {
            // Only slots with a platform take part. At least one must exist, because
            // Enumerable.Min and Max throw on an empty sequence in DetermineXzSpan.
            Slot[] platformSlots = population.slots.Where(it => it.HasPlatform()).ToArray();
            Span xzSpan = DetermineXzSpan(population, platformSlots);

            foreach (Slot slot in platformSlots)
            {
                float delay = CalculateDelay(slot.transform, xzSpan);
                AddScaleAnimation(slot.gameObject, delay);

                if (slot.HasCharacter())
                {
                    // A character uses its slot's delay, so it rises together with the platform
                    // under it.
                    AddScaleAnimation(slot.GetCharacter().gameObject, delay);
                }
            }

            foreach (GameObject wall in population.walls)
            {
                float delay = CalculateDelay(wall.transform, xzSpan);
                AddScaleAnimation(wall, delay);
            }
        }

        private static Span DetermineXzSpan(LevelPopulation population, Slot[] platformSlots)
        {
            float xzMin = platformSlots.Min(it => CalculateXz(it.transform));
            float xzMax = platformSlots.Max(it => CalculateXz(it.transform));

            // Walls are optional. With none, the range comes from platform slots alone.
            if (population.walls.Count > 0)
            {
                float wallXzMin = population.walls.Min(it => CalculateXz(it.transform));
                float wallXzMax = population.walls.Max(it => CalculateXz(it.transform));
                xzMin = Mathf.Min(xzMin, wallXzMin);
                xzMax = Mathf.Max(xzMax, wallXzMax);
            }

            return new Span(xzMin, xzMax);
        }

        private static float CalculateXz(Transform transform)
        {
            // x + z is constant along each anti-diagonal, so all tiles on one diagonal share a
            // base delay.
            return transform.position.x + transform.position.z;
        }

        private float CalculateDelay(Transform transform, Span xzSpan)
        {
            // Example: span 2..10, delayMax 1, tile at x + z = 6 gives 1 * 4 / 8 = 0.5 plus
            // jitter. A single-diagonal board has delta 0: all its tiles start without the spread.
            float xzOffset = CalculateXz(transform) - xzSpan.from;
            float xzDelta = xzSpan.Delta();
            return Math.Max(0, (xzDelta > 0 ? delayMax * xzOffset / xzDelta : 0) + delayRandomness.Randomize());
        }

        private void AddScaleAnimation(GameObject gameObject, float delay)
        {
            // The object is scaled to zero first, so it stays hidden for the whole delay before
            // growing.
            gameObject.ScaleToZero();
            
            ScaleAnimation scaleAnimation = gameObject.AddComponent<ScaleAnimation>();
            scaleAnimation.loops = 1;
            scaleAnimation.curve = scaleCurve;
            scaleAnimation.delay = delay;
            scaleAnimation.duration = scaleDuration;
            // The animation runs one loop and then removes its component from the object.
            scaleAnimation.endAction = AnimationEndAction.DESTROY_COMPONENT;
            scaleAnimation.applyToX = true;
            scaleAnimation.applyToY = true;
            scaleAnimation.applyToZ = true;
        }
    }
}
