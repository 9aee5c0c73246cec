/*
 * One step of a move: a LegAnimation between two slots, driven by a linear progress timer over the
 * given duration. Apply advances the timer and hands the progress to the animation. For fall legs
 * it then overrides the scale so the character shrinks as it sinks below y 0.
 */
using System;
using Lanravex.Data.Curves;
using Lanravex.Extensions;
using Lanravex.Timers;
using Game.Characters;
using Game.Slots;

namespace Game.Moves {

    public class Leg {

        public readonly LegAnimation animation;
        public readonly Slot from;
        public readonly Slot to;
        private readonly ProgressTimer timer;

        private float time;

        public Leg(LegAnimation animation, Slot from, Slot to, float duration) {
            this.animation = animation;
            this.from = from;
            this.to = to;
            timer = ProgressTimer.Instant(duration, Curve.LINEAR);
        }

        public LegType Type() {
            return animation.Type();
        }

        public void Apply(Character character, float deltaTime) {
            timer.Update(deltaTime);
            animation.Apply(character, from, to, timer.GetProgress());

            if (LegTypes.IsFall(Type())) {
                float height = character.transform.position.y;
                // Scale stays 1 at or above ground and drops linearly below it. A height of -2
                // gives 1 - 2/5 = 0.6, and a height of -5 gives 0.
                float scale = height >= 0 ? 1 : 1 - Math.Abs(height) / 5;
                character.transform.localScale = V3.Uniform(scale);
            }
        }

        public bool IsDone() {
            return timer.IsDone();
        }

        /// <summary>
        /// Legs passes this value as the delta time of the next leg's first Apply.
        /// </summary>
        public float GetSpillTime() {
            return timer.GetSpillTime();
        }

    }

}
