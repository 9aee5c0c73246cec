/*
 * Helpers that set a name, parent or scale and return the same GameObject so calls can be chained.
 * The Component overloads forward to the component's GameObject and return nothing, which ends a
 * chain.
 */
using Lanravex.Data.Events;
using UnityEngine;

namespace Lanravex.Extensions {

    /// <summary>
    /// Chainable helpers for GameObjects and components.
    /// </summary>
    public static class GameObjectExtensions {

        public static GameObject SetName(this GameObject gameObject, string name) {
            gameObject.name = name;
            return gameObject;
        }

        /// <summary>
        /// SetParent with its default argument keeps the object's world position, not its local
        /// one.
        /// </summary>
        public static GameObject AssignParent(this GameObject gameObject, GameObject parent) {
            gameObject.transform.SetParent(parent.transform);
            return gameObject;
        }

        public static void AssignParent(this Component component, GameObject parent) {
            component.gameObject.AssignParent(parent);
        }

        public static GameObject ScaleToZero(this GameObject gameObject) {
            gameObject.transform.localScale = Vector3.zero;
            return gameObject;
        }

        public static void ScaleToZero(this Component component) {
            component.gameObject.ScaleToZero();
        }

        /// <summary>
        /// Shows at scale 1 or hides at scale 0.
        /// </summary>
        public static void SetScaleVisibility(this Component component, bool visible) {
            component.transform.localScale = visible ? Vector3.one : Vector3.zero;
        }

        /// <summary>
        /// Destroys every child: at the end of the frame for SAFE, at once for IMMEDIATE.
        /// </summary>
        public static void ClearChildren(this GameObject gameObject, DestroyStrategy destroyStrategy) {
            gameObject.transform.ClearChildren(destroyStrategy);
        }

        public static void ClearChildren(this Transform transform, DestroyStrategy destroyStrategy) {
            // Children are walked from the last index down, so removing one at once with
            // DestroyImmediate does not shift the indices still to visit.
            for (int i = transform.childCount - 1; i >= 0; i--) {
                GameObject child = transform.GetChild(i).gameObject;
                if (destroyStrategy == DestroyStrategy.IMMEDIATE) {
                    Object.DestroyImmediate(child);
                } else {
                    // Any strategy other than IMMEDIATE takes this path. Destroy defers removal,
                    // so childCount stays the same until the frame ends.
                    Object.Destroy(child);
                }
            }
        }

    }

}
