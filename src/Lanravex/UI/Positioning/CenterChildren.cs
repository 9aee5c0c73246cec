/*
 * Centres a set of UI graphics horizontally as one block around local X zero. It finds each
 * graphic's left and right edge, then shifts all of them by the same offset. Text edges come from
 * the preferred width and the alignment. Other graphics are taken as centred on their position,
 * with a width equal to rect width times scale. Centring runs once on the first Update, and
 * RefreshAncestors can repeat it for every CenterChildren above a changed object.
 */
using Lanravex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.Positioning {

    public class CenterChildren : MonoBehaviour {

        public Graphic[] children;

        private bool centered;

        void Update() {
            // Runs once only. Later size changes need RefreshAncestors to re-centre.
            if (!centered) {
                Center();
                centered = true;
            }
        }

        private void Center() {
            // Needs at least one child, because children[0] seeds both extremes.
            float left = GetLeft(children[0]);
            float right = GetRight(children[0]);
            for (int i = 1; i < children.Length; i++) {
                left = System.Math.Min(left, GetLeft(children[i]));
                right = System.Math.Max(right, GetRight(children[i]));
            }

            float width = right - left;
            float halfWidth = width / 2f;
            // For example, a left edge at -10 and a right edge at 30 give width 40, half-width 20
            // and offset -10. The block then spans -20 to 20.
            float offset = halfWidth - right;
            for (int i = 0; i < children.Length; i++) {
                Transform transform = children[i].transform;
                transform.localPosition = transform.localPosition.OffsetX(offset);
            }
        }

        private float GetLeft(Graphic graphic) {
            return GetExtreme(graphic, 0, -1, -0.5f);
        }

        private float GetRight(Graphic graphic) {
            return GetExtreme(graphic, +1, 0, +0.5f);
        }

        /// <summary>
        /// Left-aligned text starts at its position, right-aligned text ends there, and centred
        /// text spreads half its width to each side. The caller's multipliers choose the left or
        /// right edge in each case.
        /// </summary>
        private static float GetExtreme(
            Graphic graphic, int textLeftMultiplier, int textRightMultiplier, float centerMultiplier) {
            Text text = graphic as Text;
            if (text != null) {
                RectTransform rectTransform = text.rectTransform;
                float localX = rectTransform.localPosition.x;
                float preferredWidth = LayoutUtility.GetPreferredWidth(rectTransform);
                if (text.alignment.IsLeftAligned()) {
                    return localX + textLeftMultiplier * preferredWidth;
                } else if (text.alignment.IsCenteredHorizontally()) {
                    return localX + centerMultiplier * preferredWidth;
                } else {
                    return localX + textRightMultiplier * preferredWidth;
                }
            } else {
                RectTransform rectTransform = graphic.rectTransform;
                float posX = rectTransform.localPosition.x;
                float width = rectTransform.rect.width;
                float scaleX = rectTransform.localScale.x;
                return posX + centerMultiplier * width * scaleX;
            }
        }

        /// <summary>
        /// GetComponentsInParent includes the object itself, so a CenterChildren on gameObject is
        /// re-centred as well.
        /// </summary>
        public static void RefreshAncestors(GameObject gameObject) {
            CenterChildren[] centerChildrens = gameObject.GetComponentsInParent<CenterChildren>();
            foreach (CenterChildren centerChildren in centerChildrens) {
                centerChildren.Center();
            }
        }

    }

}
