namespace Lanravex.Extensions {

    /// <summary>
    /// Turns between y rotations.
    /// </summary>
    public static class Turns {

        /// <summary>
        /// The shortest signed turn in degrees from one y rotation to another, in -180 to 180; a
        /// half turn goes right (+180, clockwise seen from above).
        /// </summary>
        public static int GetTurnDeltaPreferringRight(int fromYRotation, int toYRotation) {
            int delta = ((toYRotation - fromYRotation) % 360 + 360) % 360;
            return delta > 180 ? delta - 360 : delta;
        }

    }

}
