/*
 * Angle constants in radians as floats. For example, DEG_90 is π/2, about 1.5708, and DEG_360 is
 * 2π.
 */
using System;

namespace Lanravex.Calculations {
    public static class Radians {
        public const float DEG_90 = (float) Math.PI / 2;
        public const float DEG_180 = (float) Math.PI;
        public const float DEG_270 = (float) Math.PI * 1.5f;
        public const float DEG_360 = (float) Math.PI * 2;
    }
}
