/*
 * Drives one character move. Each Apply advances the character's Legs, then sets the Animator's
 * moving bool from the legs started so far. Moving turns on once any non-rotation leg has started,
 * and turns off when the legs finish or a goal-reached leg has started. Started legs build up
 * until ClearStartedLegs, and both checks scan that whole list. The sequence also carries origin,
 * destination and direction for solution matching, plus a flag that callers set once the level
 * state has been updated.
 */
using System.Collections.Generic;
using Lanravex.Data.Spatial;
using Game.Characters;
using Game.Slots;
using Game.Solutions;
using UnityEngine;

namespace Game.Moves {

    public class MoveSequence {

        private Character character;
        private Slot originSlot;
        private Slot destinationSlot;
        private Direction direction;
        private Legs legs;

        private AnimationPhase animationPhase;
        private bool hasUpdatedLevelState;

        public MoveSequence(Character character, Slot originSlot, Slot destinationSlot, Direction direction,
                Legs legs) {
            this.character = character;
            this.originSlot = originSlot;
            this.destinationSlot = destinationSlot;
            this.direction = direction;
            this.legs = legs;

            animationPhase = AnimationPhase.IDLE;
            hasUpdatedLevelState = false;
        }

        public Character GetCharacter() {
            return character;
        }

        public Slot GetOriginSlot() {
            return originSlot;
        }

        public Slot GetDestinationSlot() {
            return destinationSlot;
        }

        public Direction GetDirection() {
            return direction;
        }

        public bool HasUpdatedLevelState() {
            return hasUpdatedLevelState;
        }

        /// <summary>
        /// Returns true on the frame the last leg completes. The animation checks run after the
        /// legs so that legs started this frame are included.
        /// </summary>
        public bool Apply(float deltaTime) {
            bool finished = legs.Apply(character, deltaTime);
            ConsiderStartingMovementAnimation();
            ConsiderEndingMovementAnimation(finished);
            return finished;
        }

        /// <summary>
        /// Legs of type ROTATION, such as turning in place, never start the moving animation. The
        /// list is not cleared here, so after a return to IDLE, any non-rotation leg still in it
        /// switches moving back on at the next Apply.
        /// </summary>
        private void ConsiderStartingMovementAnimation() {
            if (animationPhase == AnimationPhase.IDLE) {
                foreach (Leg leg in GetStartedLegs())
                    if (leg.Type() != LegType.ROTATION) {
                        SetAnimationStateMoving(true);
                        animationPhase = AnimationPhase.MOVING;
                    }
            }
        }

        private void SetAnimationStateMoving(bool value) {
            // Sets the moving parameter on the first Animator found among the character's
            // children.
            Animator animator = character.GetComponentInChildren<Animator>();
            animator.SetBool("moving", value);
        }

        private void ConsiderEndingMovementAnimation(bool finished) {
            if (ShouldEndMovementAnimation(finished)) {
                SetAnimationStateMoving(false);
                animationPhase = AnimationPhase.IDLE;
            }
        }

        /// <summary>
        /// Once MOVING, the animation ends when the legs finish or as soon as a GOAL_REACHED leg is
        /// among the started legs, so walking stops while the goal leg plays.
        /// </summary>
        private bool ShouldEndMovementAnimation(bool finished) {
            if (animationPhase == AnimationPhase.MOVING) {
                if (finished)
                    return true;
                foreach (Leg leg in GetStartedLegs())
                    if (leg.Type() == LegType.GOAL_REACHED)
                        return true;
            }
            return false;
        }

        public List<Leg> GetStartedLegs() {
            return legs.GetStartedLegs();
        }

        public void ClearStartedLegs() {
            legs.ClearStartedLegs();
        }

        /// <summary>
        /// A sequence that ends on its origin slot, for example a rotation only, does not count as
        /// a move.
        /// </summary>
        public bool CountsAsMove() {
            return originSlot != destinationSlot;
        }

        /// <summary>
        /// Compares only the origin coordinates and the direction; the destination is not checked.
        /// </summary>
        public bool MatchesSolutionMove(SolutionMove solutionMove) {
            return solutionMove.x == originSlot.x && solutionMove.z == originSlot.z
                   && solutionMove.direction == direction;
        }

        public void SetHasUpdatedLevelState() {
            hasUpdatedLevelState = true;
        }

    }

}
