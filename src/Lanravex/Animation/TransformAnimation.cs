using UnityEngine;

namespace Lanravex.Animation {

    /// <summary>
    /// Sets the curve's value on the chosen axes of a transform property, keeping the others.
    /// </summary>
    public abstract class TransformAnimation : LoopableAnimation {

        public bool applyToX;
        public bool applyToY;
        public bool applyToZ;

        protected abstract Vector3 ReadCurrentValues();

        protected abstract void DoSpecificUpdate(Vector3 vector);

        protected override void Apply(float value) {
            Vector3 vector = ReadCurrentValues();
            if (applyToX) vector.x = value;
            if (applyToY) vector.y = value;
            if (applyToZ) vector.z = value;
            DoSpecificUpdate(vector);
        }

    }

}
