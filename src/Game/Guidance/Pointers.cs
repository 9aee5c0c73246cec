/*
 * Decides which pointer, if any, guides the player's next move through a level's solution.
 * movesPerformed counts the moves made; moves before tutorialPointerCount use the tutorial
 * pointer, and moves from there up to lastHintPointerNumber use the hint pointer. While inside
 * either range only the matching solution move is approved. Game code calls InitializeForLevel,
 * then MoveSequenceStarting when a move begins, ControlReturned when it ends, and Undo or AddHint
 * as the player asks. The first move that leaves the solution turns all guidance off until undo
 * returns to before it.
 */
using System;
using Lanravex.Data.Spatial;
using Lanravex.Extensions;
using Game.Debugging;
using Game.Levels;
using Game.Moves;
using Game.Slots;
using Game.Solutions;
using Game.UI.Game;
using UnityEngine;

namespace Game.Guidance
{
    public class Pointers : MonoBehaviour
    {
        public GameObject tutorialPointerPrefab;
        public GameObject hintPointerPrefab;
        public GameMenu gameMenu;
        public GameDebugOptions debugOptions;

        Pointer tutorialPointer;
        Pointer hintPointer;
        Pointer currentPointer;
        Solution solution;
        /// <summary>
        /// Number of opening moves that show the tutorial pointer, counted from move 0.
        /// </summary>
        int tutorialPointerCount;
        /// <summary>
        /// Exclusive end of the guided moves; moves from tutorialPointerCount up to this index show
        /// the hint pointer.
        /// </summary>
        int lastHintPointerNumber;
        int movesPerformed;
        /// <summary>
        /// -1 while the player follows the solution; otherwise the move index at which they first
        /// left it.
        /// </summary>
        int firstRogueMoveIndex;

        public void InitializeForLevel(Level level, bool newLevel, bool gameStartingUp, bool hintTutorial)
        {
            // Pointers are instantiated under this object at zero scale, so they stay invisible
            // until a move is displayed.
            tutorialPointer = CreatePointer(tutorialPointerPrefab, "Tutorial Pointer");

            // At startup the tutorial pointer stays hidden until ActivateTutorialPointer is
            // called.
            if (gameStartingUp)
            {
                tutorialPointer.gameObject.SetActive(false);
            }

            hintPointer = CreatePointer(hintPointerPrefab, "Hint Pointer");

            solution = SolutionFactory.Create(level.blueprint.metadata.solutionString);
            // solution is assigned first because DetermineTutorialPointerCount reads it.
            tutorialPointerCount = DetermineTutorialPointerCount(level.blueprint, hintTutorial);

            // A new level or hint tutorial resets the hint range to the tutorial range; otherwise
            // hints added on an earlier attempt carry over.
            if (newLevel || hintTutorial)
            {
                lastHintPointerNumber = tutorialPointerCount;
            }

            movesPerformed = 0;
            firstRogueMoveIndex = -1;

            ShowPointerIfApplicable();
            RefreshHintPanel();
        }

        Pointer CreatePointer(GameObject pointerPrefab, string pointerName)
        {
            return Instantiate(pointerPrefab)
                .SetName(pointerName)
                .AssignParent(gameObject)
                .ScaleToZero()
                .GetComponent<Pointer>();
        }

        int DetermineTutorialPointerCount(LevelBlueprint blueprint, bool hintTutorial)
        {
            if (solution == null)
            {
                return 0;
            }

            if (debugOptions.ShouldDisplaySolutions() && !hintTutorial)
            {
                // A count above any level's move count guides every move.
                return 1000;
            }

            return blueprint.metadata.pointerCount;
        }

        void ShowPointerIfApplicable()
        {
            currentPointer = DetermineCurrentPointerOrNull();

            if (currentPointer != null)
            {
                currentPointer.DisplayNextMove(GetCurrentMove());
            }
        }

        /// <summary>
        /// Tutorial takes precedence over hint. For example, with tutorialPointerCount 2 and
        /// lastHintPointerNumber 4, moves 0 and 1 get the tutorial pointer, moves 2 and 3 the hint
        /// pointer, and later moves none.
        /// </summary>
        Pointer DetermineCurrentPointerOrNull()
        {
            if (solution == null || RogueMovePerformed())
            {
                return null;
            }

            if (movesPerformed < tutorialPointerCount)
            {
                return tutorialPointer;
            }

            if (movesPerformed < lastHintPointerNumber)
            {
                return hintPointer;
            }

            return null;
        }

        bool RogueMovePerformed()
        {
            return firstRogueMoveIndex >= 0;
        }

        SolutionMove GetCurrentMove()
        {
            // Indexes by movesPerformed, so it is valid only while that count is below the
            // solution's move count.
            return solution.moves[movesPerformed];
        }

        void RefreshHintPanel()
        {
            gameMenu.RefreshHintPanel(ShouldOfferHint(), movesPerformed);
        }

        public bool ShouldOfferHint()
        {
            // A hint is offered only while on the solution, with moves left, and once every
            // tutorial or hint move has been used.
            return solution != null
                   && !RogueMovePerformed()
                   && movesPerformed < solution.GetMoveCount()
                   && movesPerformed >= Math.Max(tutorialPointerCount, lastHintPointerNumber);
        }

        /// <summary>
        /// Outside the guided range any move is allowed; inside it the move must start on the
        /// solution move's slot and go in its direction.
        /// </summary>
        public bool ApprovesMove(Slot fromSlot, Direction direction)
        {
            return !ForcedMovesRemaining()
                   || (SlotMatchesCurrentMove(fromSlot) && direction == GetCurrentMove().direction);
        }

        public bool ForcedMovesRemaining()
        {
            return movesPerformed < Math.Max(tutorialPointerCount, lastHintPointerNumber);
        }

        public bool SlotMatchesCurrentMove(Slot slot)
        {
            var move = GetCurrentMove();

            return move.x == slot.x && move.z == slot.z;
        }

        /// <summary>
        /// Only sequences that count as moves advance the count. Rogue detection and the hint
        /// extension run first, because both use movesPerformed as the index of the move now being
        /// made.
        /// </summary>
        public void MoveSequenceStarting(MoveSequence moveSequence)
        {
            if (currentPointer != null)
            {
                currentPointer.StartRemoving();
            }

            if (moveSequence.CountsAsMove())
            {
                DetectRogueMove(moveSequence);

                // If the hint pointer showed the last hinted move and this move ends on the slot
                // where the next solution move starts, the hint range grows by one so that move is
                // guided too.
                if (IsLastHintMoveFollowedBySameCharacterMove(moveSequence, movesPerformed))
                {
                    lastHintPointerNumber += 1;
                }

                movesPerformed += 1;

                RefreshHintPanel();
            }
        }

        void DetectRogueMove(MoveSequence moveSequence)
        {
            if (!RogueMovePerformed() && IsRogueMove(moveSequence))
            {
                firstRogueMoveIndex = movesPerformed;
            }
        }

        bool IsRogueMove(MoveSequence moveSequence)
        {
            return solution == null || !moveSequence.MatchesSolutionMove(GetCurrentMove());
        }

        bool IsLastHintMoveFollowedBySameCharacterMove(MoveSequence moveSequence, int movesPerformed)
        {
            // Requires a following solution move, the hint pointer being shown, and this being the
            // last hinted move. For example, with lastHintPointerNumber 3 and movesPerformed 2, a
            // destination matching solution.moves[3] raises it to 4.
            if (solution != null
                && movesPerformed < solution.GetMoveCount() - 1
                && currentPointer == hintPointer
                && lastHintPointerNumber == movesPerformed + 1)
            {
                var potentialDestination = moveSequence.GetDestinationSlot();
                var nextHintMove = solution.moves[movesPerformed + 1];

                if (potentialDestination.x == nextHintMove.x && potentialDestination.z == nextHintMove.z)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The pointer was removed when the move began, so the next one is shown only once the move
        /// has finished.
        /// </summary>
        public void ControlReturned()
        {
            ShowPointerIfApplicable();
        }

        public void AddHint()
        {
            // Covers the current and next move, capped at the solution length. For example, with 3
            // moves made out of 10, the range ends at 5. It needs a non-null solution.
            lastHintPointerNumber = Math.Min(movesPerformed + 2, solution.GetMoveCount());

            ShowPointerIfApplicable();
        }

        public void Undo()
        {
            if (currentPointer != null)
            {
                currentPointer.RemoveInstantly();
            }

            // Undoing the move that first left the solution restores guidance. For example, with a
            // rogue index of 4, undoing from 5 moves to 4 resets it to -1.
            movesPerformed -= 1;

            if (firstRogueMoveIndex == movesPerformed)
            {
                firstRogueMoveIndex = -1;
            }

            ShowPointerIfApplicable();
            RefreshHintPanel();
        }

        /// <summary>
        /// Shows the tutorial pointer that InitializeForLevel hid at startup.
        /// </summary>
        public void ActivateTutorialPointer()
        {
            tutorialPointer.gameObject.SetActive(true);
        }
    }
}
