/*
 * Keeps a stack of moves so the latest can be reverted first. Push records a move and enables
 * undo, and Clear empties the stack and disables it. Undo pops the newest command, stops any
 * ongoing movement and input, reverts the move, spawns particles at the destination, gives a move
 * back and undoes the pointers. Afterwards undo and restart are enabled only while commands
 * remain.
 */
using System.Collections.Generic;
using Game.Audio;
using Game.Guidance;
using Game.Levels;
using Game.Slots;
using Game.UI.Game;
using UnityEngine;

namespace Game.Undos {
    public class UndoManager : MonoBehaviour {
        public MovesLeft movesLeft;
        public Pointers pointers;
        public GameMenu gameMenu;
        public GameObject particleEffect;
        public GameFx fx;

        private Stack<MoveCommand> moveCommandStack = new Stack<MoveCommand>();

        public void Clear() {
            moveCommandStack.Clear();
            gameMenu.SetUndoEnabled(false);
        }

        public void Push(MoveCommand moveCommand) {
            moveCommandStack.Push(moveCommand);
            gameMenu.SetUndoEnabled(true);
        }

        public void Undo() {
            // An empty stack reverts nothing, but the button states below are still updated.
            if (moveCommandStack.Count > 0) {
                fx.Play(fx.undo);
                // Requires LevelMovement and InputManager on the same GameObject.
                GetComponent<LevelMovement>().CancelAnyOngoingMovement();
                GetComponent<InputManager>().Undo();
                var moveCommand = moveCommandStack.Pop();
                moveCommand.Undo();
                // The particles spawn where the character was, not where it returns to.
                Instantiate(particleEffect, moveCommand.destinationSlot.ToPosition(),
                    Quaternion.identity, transform);
                movesLeft.Increment();
                pointers.Undo();
            }

            var enabled = moveCommandStack.Count > 0;
            gameMenu.SetUndoEnabled(enabled);
            // Restart is tied to the same condition, so both buttons go disabled once every move
            // has been undone.
            gameMenu.SetRestartEnabled(enabled);
        }
    }
}
