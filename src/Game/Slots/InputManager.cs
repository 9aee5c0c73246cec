/*
 * Turns pointer events into moves using three states. A press on a slot enters SWIPING. Dragging
 * or releasing beyond a distance threshold picks the dominant direction and asks LevelMovement for
 * a move to that neighbor. An accepted move enters BLOCKED, with the game menu's buttons disabled,
 * until ReturnControl. When GameLogs.SOLUTION is on, each counted move is appended to
 * solutionString as x,z,direction-name; Undo trims the last entry and LevelCompleted logs the
 * string.
 */
using Lanravex.Animation;
using Lanravex.Data.Spatial;
using Lanravex.UI.Core;
using Game.Audio;
using Game.Constants;
using Game.Guidance;
using Game.Levels;
using Game.Moves;
using UnityEngine;

namespace Game.Slots {

    public class InputManager : MonoBehaviour {

        public enum State { IDLE, SWIPING, BLOCKED }

        public GameObject selectionPrefab;
        public Menu gameMenu;
        public GameFx fx;

        public string solutionString = string.Empty;

        /// <summary>
        /// Separate distances: the radius for picking a slot on press, the drag distance that
        /// triggers a move, and the distance that triggers one on release.
        /// </summary>
        public float downDistanceThreshold;
        public float moveDistanceThreshold;
        public float upDistanceThreshold;

        private Pointers pointers;
        private LevelMovement levelMovement;
        private SlotSelector slotSelector;
        private State state;
        private Slot fromSlot;
        private Vector3 startPosition;
        private GameObject currentSelection;

        public void Awake() {
            pointers = GetComponent<Pointers>();
            levelMovement = GetComponent<LevelMovement>();
            SetIdle();
        }

        public void SetIdle() {
            state = State.IDLE;
            fromSlot = null;
        }

        public void SetSlotSelector(SlotSelector slotSelector) {
            this.slotSelector = slotSelector;
        }

        /// <summary>
        /// Presses are ignored while BLOCKED, and a press away from any slot resets to idle.
        /// Swiping starts even when a pending forced move doesn't match the slot; only the
        /// selection marker and sound are skipped.
        /// </summary>
        public void PointerDown(Vector3 position) {
            if (state != State.BLOCKED) {
                Slot slot = slotSelector.GetSelectedSlotOrNull(position, downDistanceThreshold);
                if (slot != null) {
                    fromSlot = slot;
                    startPosition = position;
                    state = State.SWIPING;
                    if (!pointers.ForcedMovesRemaining() || pointers.SlotMatchesCurrentMove(fromSlot)) {
                        ScaleDownAndForgetAnyExistingSelection();
                        currentSelection = Instantiate(selectionPrefab, new Vector3(slot.x, 0, slot.z),
                            Quaternion.identity, transform);
                        fx.Play(fx.characterSelected);
                    }
                } else {
                    SetIdle();
                }
            }
        }

        /// <summary>
        /// Restarts the old marker's ScaleAnimation and drops the reference, so at most one marker
        /// is tracked.
        /// </summary>
        private void ScaleDownAndForgetAnyExistingSelection() {
            if (currentSelection != null) {
                currentSelection.GetComponent<ScaleAnimation>().Restart();
                currentSelection = null;
            }
        }

        public void PointerMove(Vector3 position) {
            AttemptMoveIfThresholdExceeded(position, moveDistanceThreshold);
        }

        /// <summary>
        /// Release first tries a move with the up threshold. Any attempted move leaves SWIPING, so
        /// the cleanup below runs only for a release that stayed within the threshold.
        /// </summary>
        public void PointerUp(Vector3 position) {
            AttemptMoveIfThresholdExceeded(position, upDistanceThreshold);
            if (state == State.SWIPING) {
                ScaleDownAndForgetAnyExistingSelection();
                SetIdle();
            }
        }

        /// <summary>
        /// With a threshold of 0.5, a pointer 0.3 from the start does nothing, while one 0.6 away
        /// attempts a move toward the neighbor in the dominant direction.
        /// </summary>
        private void AttemptMoveIfThresholdExceeded(Vector3 position, float distanceThreshold) {
            if (state == State.SWIPING) {
                float distance = Vector3.Distance(startPosition, position);
                if (distance > distanceThreshold) {
                    Direction direction = Direction.GetDominantDirection(startPosition, position);
                    Slot toSlot = fromSlot.GetNeighborInDirection(direction);
                    AttemptMove(fromSlot, toSlot);
                    ScaleDownAndForgetAnyExistingSelection();
                }
            }
        }

        /// <summary>
        /// A null sequence means the move was rejected, and input returns to idle so the next press
        /// works. An accepted move blocks input.
        /// </summary>
        private void AttemptMove(Slot fromSlot, Slot toSlot) {
            MoveSequence moveSequence = levelMovement.AttemptMove(fromSlot, toSlot);
            if (moveSequence != null) {
                if (GameLogs.SOLUTION && moveSequence.CountsAsMove()) {
                    // A move from slot (1, 2) appends " 1,2," plus the direction name. Trim
                    // removes the leading space of the first entry.
                    solutionString += " " + fromSlot.x + "," + fromSlot.z + ","
                                      + fromSlot.GetDirectionToNeighbor(toSlot).name;
                    solutionString = solutionString.Trim();
                }
                gameMenu.SetAllButtonsEnabled(false);
                SetBlocked();
            } else {
                SetIdle();
            }
        }

        private void SetBlocked() {
            state = State.BLOCKED;
            fromSlot = null;
        }

        /// <summary>
        /// Ends BLOCKED and re-enables the menu buttons once the move has been handled.
        /// </summary>
        public void ReturnControl() {
            SetIdle();
            gameMenu.SetAllButtonsEnabled(true);
        }

        public void ClearSolution() {
            solutionString = string.Empty;
        }

        public void LevelCompleted() {
            if (GameLogs.SOLUTION)
                Debug.Log(solutionString);
        }

        /// <summary>
        /// Drops the entry after the last space. For example, "0,0,A 1,2,B" becomes "0,0,A", and a
        /// single entry clears the string.
        /// </summary>
        public void Undo() {
            if (solutionString.Contains(" "))
                solutionString = solutionString.Substring(0, solutionString.LastIndexOf(' '));
            else
                ClearSolution();
        }

        public State GetState() {
            return state;
        }

    }

}
