using UnityEngine;

namespace Lanravex.Extensions {

    public static class V3 {

        public static Vector3 Uniform(float value) {
            return new Vector3(value, value, value);
        }

    }

}
