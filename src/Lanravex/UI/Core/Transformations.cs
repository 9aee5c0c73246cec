/*
 * Groups several Transformation objects acting on one target Transform and drives them together.
 * Each call is passed on to every member in turn, and the group counts as done only once all
 * members are done. It can also snap the target back to its identity pose, or build a reversed
 * group for playing the animation backwards.
 */
using Lanravex.Data.Core;
using UnityEngine;

namespace Lanravex.UI.Core {

    public class Transformations {

        private readonly Transform target;
        private readonly Transformation[] transformations;

        public Transformations(Transform target, Transformation[] transformations) {
            this.target = target;
            this.transformations = transformations;
        }

        public void SetStartValues() {
            foreach (Transformation transformation in transformations) {
                transformation.SetStartValues();
            }
        }

        public void SetProgress(float progress) {
            foreach (Transformation transformation in transformations) {
                transformation.SetProgress(progress);
            }
        }

        public void Update(float deltaTime) {
            foreach (Transformation transformation in transformations) {
                transformation.Update(deltaTime);
            }
        }

        /// <summary>
        /// An empty group reports done immediately.
        /// </summary>
        public bool IsDone() {
            foreach (Transformation transformation in transformations) {
                if (!transformation.IsDone()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ignores the members' own zero values and resets to zero position, unit scale and no
        /// rotation.
        /// </summary>
        public void RevertToDefaults() {
            target.localPosition = Vector3.zero;
            target.localScale = Vector3.one;
            target.localRotation = Quaternion.identity;
        }

        /// Note: This uses the state of the current instance
        public Transformations ReversedInPlace() {
            // Each member's own reversal goes into a fresh array, so the new group shares the
            // target but not the array with this one.
            Transformation[] newTransformations = new Transformation[transformations.Length];
            for (int i = 0; i < transformations.Length; i++) {
                newTransformations[i] = transformations[i].ReversedInPlace();
            }
            return new Transformations(target, newTransformations);
        }

    }

}
