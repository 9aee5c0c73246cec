/*
 * Builds a Vector3 with one value on every axis, as for uniform scale.
 */
using UnityEngine;

namespace Lanravex.Extensions {

    /// <summary>
    /// Vector3 shorthands.
    /// </summary>
    public static class V3 {

        public static Vector3 Uniform(float value) {
            return new Vector3(value, value, value);
        }

    }

}
