/*
 * Animates one guidance pointer from a slot to its neighbor in a move's direction, looping while
 * ANIMATING and shrinking to zero while REMOVING. Update runs the active state, then applies the
 * one-frame clearTrail flag to any child trail or particle system. DisplayNextMove starts the
 * loop, StartRemoving shrinks from the current size, and RemoveInstantly hides it at once. Awake
 * has to run before these calls because it creates the timers and caches the camera.
 */
using Lanravex.Data.Curves;
using Lanravex.Extensions;
using Lanravex.Timers;
using Game.Solutions;
using UnityEngine;

namespace Game.Guidance
{
    public class Pointer : MonoBehaviour
    {
        /// <summary>
        /// INACTIVE means Update moves and scales nothing; the pointer keeps its last transform.
        /// </summary>
        enum State { INACTIVE, ANIMATING, REMOVING }

        public float offsetY;
        public float offsetTowardsCamera;

        public AnimationCurve movementCurve;
        public AnimationCurve scalingCurve;

        public float animationDuration;
        public float removalDuration;

        public bool freeRotation;

        TrailRenderer optionalTrail;
        ParticleSystem optionalParticles;
        /// <summary>
        /// Original particle rate over distance, kept so it can be restored after a frame where
        /// emission is zeroed.
        /// </summary>
        float emissionRate;

        Vector3 fromPosition;
        Vector3 toPosition;

        ProgressTimer animationTimer;
        ProgressTimer removalTimer;
        /// <summary>
        /// Scale when removal began, so the shrink starts from the pointer's current size and not
        /// from full size.
        /// </summary>
        float removalStartScale;

        State state;
        /// <summary>
        /// Set for one frame whenever the pointer jumps back to its start, so the jump leaves no
        /// trail segment or particles.
        /// </summary>
        bool clearTrail;
        Camera mainCamera;

        void Awake()
        {
            optionalTrail = GetComponentInChildren<TrailRenderer>();
            optionalParticles = GetComponentInChildren<ParticleSystem>();

            if (optionalParticles != null)
            {
                emissionRate = optionalParticles.emission.rateOverDistance.constant;
            }

            animationTimer = ProgressTimer.Instant(animationDuration, Curve.LINEAR);
            removalTimer = ProgressTimer.Instant(removalDuration, Curve.SINE_OUT);
            mainCamera = Camera.main;
            state = State.INACTIVE;
        }

        void Update()
        {
            var deltaTime = Time.deltaTime;

            switch (state)
            {
                case State.ANIMATING:
                    DoAnimate(deltaTime);
                    break;
                case State.REMOVING:
                    DoRemove(deltaTime);
                    break;
            }

            if (optionalTrail != null)
            {
                optionalTrail.emitting = !clearTrail;
            }

            if (optionalParticles != null)
            {
                var emission = optionalParticles.emission;

                // Rate over distance is zero only during the clearing frame and goes back to the
                // cached rate on the next one.
                emission.rateOverDistance = clearTrail ? 0 : emissionRate;
            }

            if (clearTrail)
            {
                if (optionalTrail != null)
                {
                    optionalTrail.Clear();
                }

                // Reset here so the trail is suppressed for a single frame only.
                clearTrail = false;
            }
        }

        void DoAnimate(float deltaTime)
        {
            var progress = animationTimer.UpdateAndGetProgress(deltaTime);
            var movementProgress = movementCurve.Evaluate(progress);
            var scalingProgress = scalingCurve.Evaluate(progress);

            // Interpolates along the slot-to-slot path, then pulls the pointer toward the camera
            // by offsetTowardsCamera so it draws in front of the board.
            transform.position = Vector3.Lerp(fromPosition, toPosition, movementProgress);
            transform.position -= mainCamera.transform.forward * offsetTowardsCamera;
            transform.localScale = V3.Uniform(scalingProgress);

            // At the end of a loop the timer restarts and the leftover time is fed into a fresh
            // pass, so looping does not lose the overshoot; the recursion also marks the trail for
            // clearing.
            if (animationTimer.IsDone())
            {
                var spillTime = animationTimer.GetSpillTime();
                animationTimer.Restart();
                clearTrail = true;

                DoAnimate(spillTime);
            }
        }

        void DoRemove(float deltaTime)
        {
            var progress = removalTimer.UpdateAndGetProgress(deltaTime);
            // Scales linearly in progress from removalStartScale down to 0; the SINE_OUT curve of
            // removalTimer shapes the timing.
            var scale = Mathf.Lerp(removalStartScale, 0, progress);
            transform.localScale = V3.Uniform(scale);

            if (removalTimer.IsDone())
            {
                state = State.INACTIVE;
            }
        }

        public void DisplayNextMove(SolutionMove move)
        {
            // For example, a move at x 2, z 3 with direction (1, 0) animates from (2, offsetY, 3)
            // to (3, offsetY, 3).
            fromPosition = new Vector3(move.x, offsetY, move.z);
            var direction = move.direction;
            toPosition = new Vector3(move.x + direction.x, offsetY, move.z + direction.z);

            transform.position = fromPosition;
            // Without freeRotation only two orientations are used: 90 degrees about Y for moves
            // along z and 0 for moves along x, so opposite directions look the same.
            transform.rotation = freeRotation
                ? direction.ToRotation()
                : Quaternion.Euler(0, direction.z != 0 ? 90 : 0, 0);
            state = State.ANIMATING;
            // Clears any trail left from the pointer's previous position.
            clearTrail = true;

            // Both timers restart so a later StartRemoving or loop begins from zero.
            RestartAllTimers();
        }

        void RestartAllTimers()
        {
            animationTimer.Restart();
            removalTimer.Restart();
        }

        public void StartRemoving()
        {
            // Reads only the x scale because the pointer is always scaled uniformly.
            removalStartScale = transform.localScale.x;
            removalTimer.Restart();
            state = State.REMOVING;
        }

        public void RemoveInstantly()
        {
            // Skips the removal animation; used where the pointer has to vanish at once.
            this.ScaleToZero();
            state = State.INACTIVE;
        }
    }
}
