using Lanravex.Timers;
using UnityEngine;

namespace Lanravex.UI.Core {

    /// <summary>
    /// One animated property (position, rotation or scale) of a target: the chosen axes go from
    /// zeroValue to oneValue as its timer's progress goes from 0 to 1. Scaled positions are
    /// fractions of the canvas size (x of its width, y of its height).
    /// </summary>
    public class Transformation {

        private readonly Transform target;
        private readonly float canvasWidth;
        private readonly float canvasHeight;
        private readonly TransformationDefinition definition;
        private readonly ProgressTimer timer;

        public Transformation(Transform target, float canvasWidth, float canvasHeight,
            TransformationDefinition definition, ProgressTimer timer) {
            this.target = target;
            this.canvasWidth = canvasWidth;
            this.canvasHeight = canvasHeight;
            this.definition = definition;
            this.timer = timer;
        }

        /// <summary>
        /// Applies the values of the timer's current point, which is its start for a new timer.
        /// </summary>
        public void SetStartValues() {
            SetProgress(timer.GetProgress());
        }

        public void Update(float deltaTime) {
            timer.Update(deltaTime);
            SetProgress(timer.GetProgress());
        }

        public bool IsDone() {
            return timer.IsDone();
        }

        /// <summary>
        /// The same property played the other way, from the current progress, so it does not jump.
        /// </summary>
        public Transformation ReversedInPlace() {
            return new Transformation(target, canvasWidth, canvasHeight, definition, timer.ReversedInPlace());
        }

        public void SetProgress(float progress) {
            float value = Mathf.LerpUnclamped(definition.zeroValue, definition.oneValue, progress);
            switch (definition.type) {
                case TransformationType.POSITION:
                    bool scaled = definition.scaledPositions;
                    target.localPosition = Apply(target.localPosition, value,
                        scaled ? value * canvasWidth : value, scaled ? value * canvasHeight : value);
                    break;
                case TransformationType.ROTATION:
                    target.localEulerAngles = Apply(target.localEulerAngles, value, value, value);
                    break;
                case TransformationType.SCALE:
                    target.localScale = Apply(target.localScale, value, value, value);
                    break;
            }
        }

        private Vector3 Apply(Vector3 vector, float value, float x, float y) {
            return new Vector3(definition.applyToX ? x : vector.x, definition.applyToY ? y : vector.y,
                definition.applyToZ ? value : vector.z);
        }

    }

}
