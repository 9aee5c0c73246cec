/*
 * A disableable button that animates its RectTransform in and out using a
 * TransformationsDefinition. Progress 1 is the shown pose and 0 the hidden one. Awake and
 * SetVisibleInstant snap straight to a pose. ShowAnimating and HideAnimating start a forward or
 * reversed run, which Update advances each frame until it is done. Switching direction mid-run
 * reverses the running transformations in place instead of starting over.
 */
using Lanravex.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.State {

    [RequireComponent(typeof(Button))]
    public class TransitionButton : DisableableButton {

        public TransformationsDefinition transformationsDefinition;

        private Transformations transformations;
        private State state;

        protected override void Awake() {
            base.Awake();
            // A throwaway instance only applies the pose, and nothing is kept to animate.
            CreateTransformations().SetProgress(isEnabled ? 1 : 0);
            state = State.NONE;
        }

        private Transformations CreateTransformations() {
            return transformationsDefinition.Instantiate(GetComponent<RectTransform>());
        }

        public void SetVisibleInstant(bool visible) {
            SetEnabled(visible);
            CreateTransformations().SetProgress(isEnabled ? 1 : 0);
            // Drops any running animation so that Update stops advancing it.
            transformations = null;
            state = State.NONE;
        }

        public void SetVisibleAnimating(bool visible) {
            if (visible) {
                ShowAnimating();
            } else {
                HideAnimating();
            }
        }
        
        public void ShowAnimating() {
            // Ignored when already enabled. A hide in progress has already cleared isEnabled, so a
            // show can interrupt it.
            if (!isEnabled) {
                state = State.TURNING_ON;
                SetEnabled(true);
                transformations = transformations == null
                    ? CreateTransformations()
                    : transformations.ReversedInPlace();
            }
        }

        public void HideAnimating() {
            if (isEnabled) {
                state = State.TURNING_OFF;
                SetEnabled(false);
                transformations = transformations == null
                    ? transformationsDefinition.Instantiate(GetComponent<RectTransform>(), null, true)
                    : transformations.ReversedInPlace();
            }
        }

        public void Update() {
            if (state != State.NONE) {
                transformations.Update(Time.deltaTime);
                // Once the run is done, the next show or hide builds a fresh instance.
                if (transformations.IsDone()) {
                    transformations = null;
                    state = State.NONE;
                }
            }
        }

        private enum State {
            NONE, TURNING_ON, TURNING_OFF
        }

    }

}
