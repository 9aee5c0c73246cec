using System;

namespace Lanravex.Data.Core {

    /// <summary>
    /// A range of floats from one value to another.
    /// </summary>
    [Serializable]
    public class Span {

        public float from;
        public float to;

        public Span(float from, float to) {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Where a value lies in the span: 0 at from, 1 at to, unclamped.
        /// </summary>
        public float GetProgress(float value) {
            return (value - from) / (to - from);
        }

        public float Delta() {
            return to - from;
        }

        /// <summary>
        /// A random value within the span.
        /// </summary>
        public float Randomize() {
            return UnityEngine.Random.Range(from, to);
        }

    }

}
