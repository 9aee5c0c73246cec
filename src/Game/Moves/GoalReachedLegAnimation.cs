/*
 * Animates the goal-reached leg. The origin slot's first child tile flips by up to 180 degrees
 * about an axis perpendicular to the move direction. Meanwhile the character, reparented to that
 * tile, is scaled by its own curve. The tile's starting rotation is captured on the first Apply,
 * so each frame sets an absolute pose.
 */
using Lanravex.Data.Spatial;
using Lanravex.Extensions;
using Game.Characters;
using Game.Slots;
using UnityEngine;

namespace Game.Moves {

    public class GoalReachedLegAnimation : LegAnimation {

        private readonly Direction direction;
        private readonly AnimationCurve tileRotationCurve;
        private readonly AnimationCurve characterScaleCurve;

        private bool started;
        private Quaternion startRotation;

        public GoalReachedLegAnimation(Direction direction, AnimationCurve tileRotationCurve,
                AnimationCurve characterScaleCurve) {
            this.direction = direction;
            this.tileRotationCurve = tileRotationCurve;
            this.characterScaleCurve = characterScaleCurve;
            started = false;
        }

        /// <summary>
        /// On the first call the character becomes a child of the tile so it turns with it, and the
        /// tile's rotation is saved.
        /// </summary>
        public void Apply(Character character, Slot from, Slot to, float progress) {
            Transform fromTile = from.transform.GetChild(0);

            if (!started) {
                character.transform.parent = fromTile;
                startRotation = fromTile.rotation;
                started = true;
            }

            float curvedProgress = tileRotationCurve.Evaluate(progress);
            float x = direction.z * 180 * curvedProgress;
            float z = direction.x * -180 * curvedProgress;

            // Resetting to the start rotation before Rotate keeps each frame absolute; otherwise
            // rotations would accumulate across frames. Example: direction x 1, z 0 at curved
            // progress 0.5 gives x 0 and z -90.
            fromTile.rotation = startRotation;
            fromTile.Rotate(x, 0, z);

            // The character's scale follows characterScaleCurve, independently of the tile curve.
            float characterCurvedProgress = characterScaleCurve.Evaluate(progress);
            character.transform.localScale = V3.Uniform(characterCurvedProgress);
        }

        public LegType Type() {
            return LegType.GOAL_REACHED;
        }

    }

}
