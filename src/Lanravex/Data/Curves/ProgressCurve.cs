using System;
using Lanravex.Timers;

namespace Lanravex.Data.Curves {

    /// <summary>
    /// Serializable timing of a progress: a delay, then a duration shaped by a curve.
    /// </summary>
    [Serializable]
    public class ProgressCurve {

        public float delay;
        public float duration;
        public Curve curve;

        public ProgressTimer CreateTimer() {
            return new ProgressTimer(delay, duration, curve, false);
        }

        /// <summary>
        /// A timer that plays this one backwards in time: progress runs from 1 to 0, the delay comes last.
        /// </summary>
        public ProgressTimer CreateReversedTimer() {
            return new ProgressTimer(delay, duration, curve, true);
        }

        /// <summary>
        /// As <see cref="CreateReversedTimer"/>, with delay and duration scaled to the given total.
        /// </summary>
        public ProgressTimer CreateReversedTimerWithTotalDuration(float totalDuration) {
            float factor = totalDuration / TotalDuration();
            return new ProgressTimer(delay * factor, duration * factor, curve, true);
        }

        public float TotalDuration() {
            return delay + duration;
        }

    }

}
