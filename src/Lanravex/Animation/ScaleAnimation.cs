using UnityEngine;

namespace Lanravex.Animation {

    /// <summary>
    /// Animates the local scale: the curve's value is the scale of each chosen axis.
    /// </summary>
    public class ScaleAnimation : TransformAnimation {

        protected override Vector3 ReadCurrentValues() {
            return transform.localScale;
        }

        protected override void DoSpecificUpdate(Vector3 vector) {
            transform.localScale = vector;
        }

    }

}
