using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Animation {

    /// <summary>
    /// Fades the Graphic on this object in or out: the curve's value scales the alpha of color.
    /// </summary>
    public class FadeAnimation : LoopableAnimation {

        public Color color;

        protected override void Apply(float value) {
            Color faded = color;
            faded.a = color.a * value;
            GetComponent<Graphic>().color = faded;
        }

    }

}
