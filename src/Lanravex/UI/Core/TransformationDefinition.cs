/*
 * A serializable description of one animated change to a Transform: its type, which axes it
 * affects, its values at progress zero and one, and the ProgressCurve that times it. Instantiate
 * turns the description into a live Transformation on a target. It passes the canvas size along
 * for scaled positions and chooses a forward timer, a reversed timer, or a reversed timer
 * stretched to a given duration.
 */
using UnityEngine;

namespace Lanravex.UI.Core {

    [System.Serializable]
    public class TransformationDefinition {

        public TransformationType type;
        public Data.Curves.ProgressCurve curve;
        public bool applyToX;
        public bool applyToY;
        public bool applyToZ;
        public float zeroValue;
        public float oneValue;
        public bool scaledPositions;

        public Transformation Instantiate(
            Transform target, RectTransform optionalCanvas = null, bool reverse = false, float reverseDuration = 0) {
            // Scaled positions need the canvas size, so asking for them without a canvas fails at
            // once. Without scaling, width and height are passed as zero.
            if (scaledPositions && optionalCanvas == null) {
                throw new System.SystemException(
                    "Canvas needs to be passed to Transformation when scaled positions are used");
            }
            float canvasWidth = optionalCanvas != null ? optionalCanvas.rect.width : 0;
            float canvasHeight = optionalCanvas != null ? optionalCanvas.rect.height : 0;
            Timers.ProgressTimer timer;
            if (!reverse) {
                timer = curve.CreateTimer();
            } else {
                // A reverseDuration of zero or less keeps the curve's own reversed timing.
                timer = reverseDuration > 0
                    ? curve.CreateReversedTimerWithTotalDuration(reverseDuration)
                    : curve.CreateReversedTimer();
            }
            return new Transformation(target, canvasWidth, canvasHeight, this, timer);
        }
        
    }

}
