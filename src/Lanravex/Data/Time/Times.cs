namespace Lanravex.Data.Time {

    /// <summary>
    /// Real time in milliseconds since the app started.
    /// </summary>
    public static class Times {

        public static long Now() {
            return (long) (UnityEngine.Time.realtimeSinceStartup * 1000);
        }

        /// <summary>
        /// Whole seconds elapsed since a time given by <see cref="Now"/>.
        /// </summary>
        public static long SecondsSince(long time) {
            return (Now() - time) / 1000;
        }

    }

}
