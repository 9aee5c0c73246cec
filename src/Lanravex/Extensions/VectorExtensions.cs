/*
 * Returns new vectors with one component replaced or shifted. Vectors are structs and are copied,
 * so the input is unchanged.
 */
using UnityEngine;

namespace Lanravex.Extensions {

    /// <summary>
    /// Copies of vectors with one part changed.
    /// </summary>
    public static class VectorExtensions {

        public static Vector2 WithX(this Vector2 vector, float x) {
            return new Vector2(x, vector.y);
        }

        public static Vector2 WithY(this Vector2 vector, float y) {
            return new Vector2(vector.x, y);
        }

        /// <summary>
        /// Places the vector in the z = 0 plane: (2, 3) becomes (2, 3, 0).
        /// </summary>
        public static Vector3 FromV2(this Vector2 vector) {
            return new Vector3(vector.x, vector.y, 0);
        }

        public static Vector3 OffsetX(this Vector3 vector, float dx) {
            return new Vector3(vector.x + dx, vector.y, vector.z);
        }

    }

}
