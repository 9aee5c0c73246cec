/*
 * Classifies leg types. The four *_TO_FALL types count as falls, and the three BOUNCE_TO_* types
 * count as bounces.
 */
namespace Game.Moves {

    public static class LegTypes {

        public static bool IsFall(LegType legType) {
            return legType == LegType.GROUND_TO_FALL || legType == LegType.FLY_TO_FALL
                || legType == LegType.JUMP_TO_FALL || legType == LegType.BOUNCE_TO_FALL;
        }

        /// <summary>
        /// IsBounce is an extension method, callable as legType.IsBounce(), while IsFall must be
        /// called statically.
        /// </summary>
        public static bool IsBounce(this LegType legType) {
            return legType == LegType.BOUNCE_TO_GROUND || legType == LegType.BOUNCE_TO_BOUNCE
                || legType == LegType.BOUNCE_TO_FALL;
        }

    }

}
