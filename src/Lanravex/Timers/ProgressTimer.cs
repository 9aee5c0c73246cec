using Lanravex.Calculations;
using Lanravex.Data.Curves;
using UnityEngine;

namespace Lanravex.Timers {

    /// <summary>
    /// Turns elapsed time into a progress from 0 to 1, after a delay, over a duration, shaped by
    /// a curve. A reversed timer is the forward one played backwards in time.
    /// </summary>
    public class ProgressTimer {

        private readonly float delay;
        private readonly float duration;
        private readonly Curve curve;
        private readonly bool reversed;
        private float time;

        internal ProgressTimer(float delay, float duration, Curve curve, bool reversed) {
            this.delay = delay;
            this.duration = duration;
            this.curve = curve;
            this.reversed = reversed;
        }

        /// <summary>
        /// A forward timer without delay.
        /// </summary>
        public static ProgressTimer Instant(float duration, Curve curve) {
            return new ProgressTimer(0, duration, curve, false);
        }

        public void Update(float deltaTime) {
            time += deltaTime;
        }

        public float UpdateAndGetProgress(float deltaTime) {
            Update(deltaTime);
            return GetProgress();
        }

        public float GetProgress() {
            float forwardTime = reversed ? Total() - time : time;
            float linear = duration > 0 ? Mathf.Clamp01((forwardTime - delay) / duration) : forwardTime >= delay ? 1 : 0;
            return curve == Curve.SINE_OUT ? Mathf.Sin(linear * Radians.DEG_90) : linear;
        }

        public bool IsDone() {
            return time >= Total();
        }

        /// <summary>
        /// The time that went past the end, to be carried into whatever follows.
        /// </summary>
        public float GetSpillTime() {
            return Mathf.Max(0, time - Total());
        }

        public void Restart() {
            time = 0;
        }

        /// <summary>
        /// The opposite timer, placed where its progress equals this one's, so nothing jumps.
        /// </summary>
        internal ProgressTimer ReversedInPlace() {
            ProgressTimer timer = new ProgressTimer(delay, duration, curve, !reversed);
            timer.time = Total() - Mathf.Clamp(time, 0, Total());
            return timer;
        }

        private float Total() {
            return delay + duration;
        }

    }

}
