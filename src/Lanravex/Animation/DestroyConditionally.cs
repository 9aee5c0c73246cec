using UnityEngine;

namespace Lanravex.Animation {

    /// <summary>
    /// Destroys its object as soon as ShouldBeDisplayed turns false.
    /// </summary>
    public abstract class DestroyConditionally : MonoBehaviour {

        protected abstract bool ShouldBeDisplayed();

        private void Update() {
            if (!ShouldBeDisplayed()) {
                Destroy(gameObject);
            }
        }

    }

}
