/*
 * Moves the character per axis with two serialized curves. xzCurve maps progress to an unclamped
 * blend between the slots' x and z coordinates, and yCurve gives the height directly. An empty
 * curve leaves its axes at the character's current position.
 */
using System;
using Lanravex.Extensions;
using Game.Characters;
using Game.Slots;
using UnityEngine;

namespace Game.Moves {

    [Serializable]
    public class TranslationLegAnimation : LegAnimation {

        public LegType type;
        public AnimationCurve xzCurve;
        public AnimationCurve yCurve;

        public LegType Type() {
            return type;
        }

        public void Apply(Character character, Slot from, Slot to, float progress) {
            // LerpUnclamped lets curve values outside 0..1 overshoot past the slots; for example,
            // x from 2 to 3 with a curve value of 1.2 gives 3.2.
            float x = xzCurve.IsNotEmpty() ? Mathf.LerpUnclamped(from.x, to.x, xzCurve.Evaluate(progress)) :
                character.transform.position.x;
            float z = xzCurve.IsNotEmpty() ? Mathf.LerpUnclamped(from.z, to.z, xzCurve.Evaluate(progress)) :
                character.transform.position.z;
            float y = yCurve.IsNotEmpty() ? yCurve.Evaluate(progress) : character.transform.position.y;
            character.transform.position = new Vector3(x, y, z);
        }

    }

}
