using System;
using UnityEngine;

namespace Lanravex.Items {

    /// <summary>
    /// An item with up to maximum charges; a used charge comes back after regenerationSeconds of
    /// wall-clock time, also while the game is not running. Its state is a RegeneratingItemStatus
    /// kept by its owner (Track).
    /// </summary>
    public class RegeneratingItem : MonoBehaviour {

        [SerializeField] private int maximum = 3;
        [SerializeField] private float regenerationSeconds = 600;

        private RegeneratingItemStatus status;
        private long startTicks;

        /// <summary>
        /// Wall-clock time at start plus the engine's real time since, so that time stepped by the
        /// engine counts too.
        /// </summary>
        private long Now() {
            return startTicks + (long) (Time.realtimeSinceStartup * TimeSpan.TicksPerSecond);
        }

        private long RegenerationTicks() {
            return (long) (regenerationSeconds * TimeSpan.TicksPerSecond);
        }

        public void Track(RegeneratingItemStatus status) {
            this.status = status;
            startTicks = DateTime.UtcNow.Ticks - (long) (Time.realtimeSinceStartup * TimeSpan.TicksPerSecond);
        }

        public RegeneratingItemStatus NewStatus() {
            return new RegeneratingItemStatus(maximum, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// -1 until a status is tracked.
        /// </summary>
        public int Remaining() {
            if (status == null) return -1;
            Regenerate();
            return status.remaining;
        }

        public void Consume() {
            Regenerate();
            if (status.remaining == maximum) status.chargingSince = Now();
            status.remaining -= 1;
        }

        /// <summary>
        /// Time until the next charge, zero when full.
        /// </summary>
        public TimeSpan TimeToNext() {
            Regenerate();
            if (status.remaining >= maximum) return TimeSpan.Zero;
            return TimeSpan.FromTicks(status.chargingSince + RegenerationTicks() - Now());
        }

        private void Regenerate() {
            if (status.remaining >= maximum) return;
            long charges = (Now() - status.chargingSince) / RegenerationTicks();
            if (charges <= 0) return;
            status.remaining = (int) Math.Min(maximum, status.remaining + charges);
            status.chargingSince += charges * RegenerationTicks();
        }

    }

}
