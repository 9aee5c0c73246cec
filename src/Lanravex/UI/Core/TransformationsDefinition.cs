/*
 * A serializable list of TransformationDefinitions. Instantiate builds every one against the same
 * target, with the same canvas and reverse settings, and wraps the results in a Transformations
 * group.
 */
using UnityEngine;

namespace Lanravex.UI.Core {

    [System.Serializable]
    public class TransformationsDefinition {

        public TransformationDefinition[] transformations;

        public Transformations Instantiate(
            Transform target, RectTransform optionalCanvas = null, bool reverse = false, float reverseDuration = 0) {
            Transformation[] transformations = new Transformation[this.transformations.Length];
            for (int i = 0; i < this.transformations.Length; i++) {
                TransformationDefinition definition = this.transformations[i];
                transformations[i] = definition.Instantiate(target, optionalCanvas, reverse, reverseDuration);
            }
            return new Transformations(target, transformations);
        }

        /// <summary>
        /// Members advance together, so the total is the longest curve rather than the sum of all
        /// curves. An empty list gives zero.
        /// </summary>
        public float TotalDuration() {
            float duration = 0;
            foreach (TransformationDefinition definition in transformations) {
                duration = Mathf.Max(duration, definition.curve.TotalDuration());
            }
            return duration;
        }

    }

}
