using UnityEngine;

namespace Lanravex.Animation {

    /// <summary>
    /// Plays a curve over a duration after a delay, a number of times (0 or less: endlessly),
    /// then takes its end action; once done without an end action it disables itself.
    /// </summary>
    public abstract class LoopableAnimation : MonoBehaviour {

        public float delay;
        public float duration;
        public int loops;
        public AnimationCurve curve;
        public AnimationEndAction endAction;

        private float time;

        /// <summary>
        /// Plays again from the start (delay included), enabling the component.
        /// </summary>
        public void Restart() {
            time = 0;
            enabled = true;
        }

        /// <summary>
        /// Applies the curve's value at the current point of a loop.
        /// </summary>
        protected abstract void Apply(float value);

        private void Update() {
            time += Time.deltaTime;
            float loopTime = time - delay;
            if (loopTime < 0) {
                return;
            }
            bool done = loops > 0 && loopTime >= loops * duration;
            float progress = done || duration <= 0 ? 1 : loopTime % duration / duration;
            Apply(curve.Evaluate(progress));
            if (done) {
                End();
            }
        }

        private void End() {
            switch (endAction) {
                case AnimationEndAction.DESTROY_GAME_OBJECT:
                    Destroy(gameObject);
                    break;
                case AnimationEndAction.DESTROY_COMPONENT:
                    Destroy(this);
                    break;
                default:
                    enabled = false;
                    break;
            }
        }

    }

}
