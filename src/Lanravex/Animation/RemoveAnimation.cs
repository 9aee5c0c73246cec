using Lanravex.Data.Curves;
using Lanravex.Timers;
using UnityEngine;

namespace Lanravex.Animation {

    /// <summary>
    /// On Remove, shrinks the object from its current scale to zero, then destroys it.
    /// </summary>
    public class RemoveAnimation : MonoBehaviour {

        public float duration;

        private ProgressTimer timer;
        private Vector3 startScale;

        public void Remove() {
            timer = ProgressTimer.Instant(duration, Curve.SINE_OUT);
            startScale = transform.localScale;
        }

        private void Update() {
            if (timer != null) {
                transform.localScale = Vector3.Lerp(startScale, Vector3.zero, timer.UpdateAndGetProgress(Time.deltaTime));
                if (timer.IsDone()) {
                    Destroy(gameObject);
                }
            }
        }

    }

}
