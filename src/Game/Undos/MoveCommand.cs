/*
 * Records one move so it can be reverted: the character, its origin and destination slots, its
 * original facing and whether the move reached a goal. Undo first undoes the goal and clears the
 * destination. It then restores the character's facing, parent, position, scale and rotation, and
 * finally puts the character back in its origin slot.
 */
using Lanravex.Data.Spatial;
using Lanravex.Extensions;
using Game.Slots;
using UnityEngine;
using Game.Characters;

namespace Game.Undos {
    /**
     * Immutable object capturing all the information needed to undo a move.
     */
    public class MoveCommand {
        private readonly GameObject characters;
        private readonly Character character;
        private readonly Slot originSlot;
        public readonly Slot destinationSlot;
        private readonly Direction originDirection;
        private readonly bool goalReached;

        public MoveCommand(GameObject characters, Character character, Slot originSlot,
            Slot destinationSlot,
            Direction originDirection, bool goalReached) {
            this.characters = characters;
            this.character = character;
            this.originSlot = originSlot;
            this.destinationSlot = destinationSlot;
            this.originDirection = originDirection;
            this.goalReached = goalReached;
        }

        public void Undo() {
            if (goalReached) destinationSlot.UndoGoalReached();
            destinationSlot.ClearCharacter();
            character.SetDirection(originDirection);
            character.AssignParent(characters);
            // Position is rebuilt from the slot's x and z at height 0, not read from a stored
            // position.
            character.transform.position = new Vector3(originSlot.x, 0, originSlot.z);
            // Scale and rotation are reset as well, so any transform change made during the move
            // is reverted.
            character.transform.localScale = Vector3.one;
            // Rotates about the vertical axis by the stored facing, for example a yRotation of 90
            // turns the character a quarter turn.
            character.transform.rotation = Quaternion.Euler(0, originDirection.yRotation, 0);
            originSlot.SetCharacter(character);
        }
    }
}
