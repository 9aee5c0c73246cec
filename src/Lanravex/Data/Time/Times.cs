using System;

namespace Lanravex.Data.Time {

    /// <summary>
    /// Wall-clock time in milliseconds since the Unix epoch.
    /// </summary>
    public static class Times {

        public static long Now() {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Whole seconds elapsed since a time given by <see cref="Now"/>.
        /// </summary>
        public static long SecondsSince(long time) {
            return (Now() - time) / 1000;
        }

    }

}
