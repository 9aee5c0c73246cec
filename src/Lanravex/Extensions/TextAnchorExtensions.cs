/*
 * Classifies a TextAnchor by its horizontal part against the upper, middle and lower anchor for
 * each side. Right-aligned anchors return false from both checks.
 */
using UnityEngine;

namespace Lanravex.Extensions {

    /// <summary>
    /// Horizontal part of a text anchor.
    /// </summary>
    public static class TextAnchorExtensions {

        public static bool IsLeftAligned(this TextAnchor anchor) {
            return anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.LowerLeft;
        }

        public static bool IsCenteredHorizontally(this TextAnchor anchor) {
            return anchor == TextAnchor.UpperCenter || anchor == TextAnchor.MiddleCenter
                || anchor == TextAnchor.LowerCenter;
        }

    }

}
