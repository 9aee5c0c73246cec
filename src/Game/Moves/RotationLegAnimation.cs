/*
 * Turns the character about the vertical axis by interpolating a y rotation between two angles.
 * The factory builds the end angle as the start angle plus a turn delta, so the interpolation
 * sweeps in the turning direction chosen by Turns rather than toward the raw target angle.
 */
using Lanravex.Extensions;
using Lanravex.Data.Spatial;
using Game.Characters;
using Game.Slots;
using UnityEngine;

namespace Game.Moves {

    public class RotationLegAnimation : LegAnimation {

        private readonly int fromRotation;
        private readonly int toRotation;

        public RotationLegAnimation(int fromRotation, int toRotation) {
            this.fromRotation = fromRotation;
            this.toRotation = toRotation;
        }

        public LegType Type() {
            return LegType.ROTATION;
        }

        public void Apply(Character character, Slot from, Slot to, float progress) {
            // Lerp clamps progress to 0..1; for example, 90 to 180 at 0.5 gives 135.
            float rotation = Mathf.Lerp(fromRotation, toRotation, progress);
            character.transform.rotation = Quaternion.Euler(0, rotation, 0);
        }
    }

    internal static class RotationLegAnimationFactory {
        public static RotationLegAnimation Create(Direction fromDirection, Direction toDirection) {
            int fromYRotation = fromDirection.yRotation;
            int toYRotation = toDirection.yRotation;
            // The end angle is from plus delta, not toYRotation itself. With a delta of 90, a turn
            // from 270 to 0 interpolates from 270 to 360 rather than back down through 180.
            int rotationDelta = Turns.GetTurnDeltaPreferringRight(fromYRotation, toYRotation);
            return new RotationLegAnimation(fromYRotation, fromYRotation + rotationDelta);
        }
    }
}
