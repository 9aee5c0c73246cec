/*
 * Shows the number of remaining moves as UI text and animates each change. Decrement keeps the old
 * number on screen, restarts the timer and enters ANIMATING_OUT. Update then drives rotation and
 * scale from the two curves and swaps in the new number once progress passes half way. Increment
 * shows the new number at once, in the curves' end pose, and sets PASSIVE so Update stops
 * animating. The timer is created in Awake, so Awake must run before Decrement or Update.
 */
using System;
using Lanravex.Data.Curves;
using Lanravex.Extensions;
using Lanravex.Timers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Game {
    public class MovesLeft : MonoBehaviour {
        public AnimationCurve rotationCurve;
        public AnimationCurve scaleCurve;
        public float duration;

        private int movesLeft;
        private State state;
        private ProgressTimer timer;

        private void Awake() {
            state = State.PASSIVE;
            // The duration is passed by value here, so later changes to the duration field do not
            // affect this timer.
            timer = ProgressTimer.Instant(duration, Curve.LINEAR);
        }

        public void SetValue(int value) {
            movesLeft = value;
            GetComponent<Text>().text = value.ToString();
        }

        public void Decrement() {
            // Starting from an upright, full-size pose keeps an interrupted animation from leaking
            // into the next one.
            ResetRotationAndScale();
            // The number before decrementing stays visible while animating out: with 5 moves, "5"
            // shows until progress passes 0.5, then "4".
            GetComponent<Text>().text = movesLeft.ToString();
            // Clamped at zero, so decrementing at 0 keeps 0 but still plays the animation.
            movesLeft = Math.Max(0, movesLeft - 1);
            timer.Restart();
            state = State.ANIMATING_OUT;
        }

        public void Increment() {
            ResetRotationAndScale();
            SetValue(movesLeft + 1);
            // Progress 1 gives the curves' end pose, the same pose a finished Decrement animation
            // ends in.
            RotateAndScale(1);
            // Setting PASSIVE stops an animation that is still running, so Update can't later
            // overwrite the text with a stale value.
            state = State.PASSIVE;
        }

        private void Update() {
            if (state == State.ANIMATING_OUT || state == State.ANIMATING_IN) {
                timer.Update(Time.deltaTime);
                var progress = timer.GetProgress();
                RotateAndScale(progress);
                // The text swaps only once, because the state leaves ANIMATING_OUT at the same
                // time.
                if (state == State.ANIMATING_OUT && progress > 0.5f) {
                    GetComponent<Text>().text = movesLeft.ToString();
                    state = State.ANIMATING_IN;
                }

                if (timer.IsDone()) {
                    state = State.PASSIVE;
                }
            }
        }

        private void RotateAndScale(float progress) {
            // A rotation curve value of 1 means a full turn. For example, 0.25 gives 90 degrees
            // about the z axis.
            var rotation = 360 * rotationCurve.Evaluate(progress);
            var scale = scaleCurve.Evaluate(progress);
            var text = GetComponent<Text>();
            text.transform.rotation = Quaternion.Euler(0, 0, rotation);
            text.transform.localScale = V3.Uniform(scale);
        }

        private void ResetRotationAndScale() {
            var text = GetComponent<Text>();
            text.transform.rotation = Quaternion.identity;
            text.transform.localScale = V3.Uniform(1);
        }

        public bool AnyMovesLeft() {
            return movesLeft > 0;
        }

        public int GetMovesLeft() {
            return movesLeft;
        }

        private enum State {
            PASSIVE, ANIMATING_OUT, ANIMATING_IN
        }
    }
}
