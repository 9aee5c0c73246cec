/*
 * Runs a character's move from the request to the end of its animation and the resulting level
 * outcome. AttemptMove checks the remaining moves, adjacency and pointer approval. PerformMove
 * then builds legs (an optional turn in place, the movement legs from CharacterMovement, an
 * optional goal-reached leg), wraps them in a MoveSequence, charges a move and pushes an undo
 * command. Update advances the sequence every frame: newly started legs trigger audio, bounce and
 * goal effects. When the sequence finishes or reaches a goal, the board state is written once, and
 * the level phase decides whether control returns or a menu takes over. Sequences that reached a
 * goal while the level goes on keep animating in a lingering list while the player moves again.
 */
using System.Collections.Generic;
using System.Linq;
using Lanravex.Data.Spatial;
using Lanravex.Extensions;
using Lanravex.UI.Core;
using Game.Assets;
using Game.Audio;
using Game.Characters;
using Game.Guidance;
using Game.Moves;
using Game.Persistence;
using Game.Slots;
using Game.Tracking;
using Game.UI.AllLevelsCompleted;
using Game.UI.Death;
using Game.UI.Game;
using Game.UI.LevelCompleted;
using Game.UI.OutOfMoves;
using Game.Undos;
using UnityEngine;

namespace Game.Levels
{
    public class LevelMovement : MonoBehaviour
    {
        public CurrentLevel currentLevel;

        /// <summary>
        /// Length of the turn-in-place leg that is added when the character faces away from the
        /// move direction.
        /// </summary>
        public float characterRotationDuration;
        
        public float goalReachedAnimationDuration;
        public AnimationCurve goalReachedTileRotationCurve;
        public AnimationCurve goalReachedCharacterScaleCurve;

        public GameObject goalReachedParticleEffect;
        public GameObject levelCompletedParticleEffect;
        public GameObject bounceParticleEffect;

        public GameObject theCamera;
        public GameObject charactersParent;
        public GameObject slotsParent;
        
        public Menus menus;
        public Progress progress;
        public GameAnalytics analytics;
        public GameFx fx;

        /// <summary>
        /// The sequence that currently holds input; it is null while the player has control.
        /// PerformMove sets it before SaveMoveToUndoStack, which reads it.
        /// </summary>
        private MoveSequence currentMoveSequence;
        /// <summary>
        /// Sequences released early at a goal. They keep animating but no longer affect input or
        /// the level phase.
        /// </summary>
        private List<MoveSequence> lingeringMoveSequences;

        private Pointers pointers;
        private GameMenu gameMenu;

        private void Awake()
        {
            lingeringMoveSequences = new List<MoveSequence>();

            pointers = GetComponent<Pointers>();
            gameMenu = menus.Get<GameMenu>();
        }

        /// <summary>
        /// Returns null when the move is rejected; otherwise returns the sequence that was started
        /// and made current.
        /// </summary>
        public MoveSequence AttemptMove(Slot fromSlot, Slot toSlot)
        {
            if (IsValidMove(fromSlot, toSlot))
            {
                Direction direction = fromSlot.GetDirectionToNeighbor(toSlot);

                if (pointers.ApprovesMove(fromSlot, direction))
                {
                    return PerformMove(fromSlot, direction);
                }
            }

            return null;
        }

        private bool IsValidMove(Slot fromSlot, Slot toSlot)
        {
            return gameMenu.AnyMovesLeft() && fromSlot.HasCharacter() && fromSlot.IsNeighbor(toSlot);
        }

        private MoveSequence PerformMove(Slot fromSlot, Direction direction)
        {
            Character character = fromSlot.GetCharacter();
            // The facing is captured before CreateOptionalRotationLeg changes it, so the undo
            // command can restore the old direction.
            Direction originDirection = character.GetDirection();
            CharacterMovement movement = character.GetComponent<CharacterMovement>();

            var legs = new List<Leg>();
            // The rotation leg starts and ends on fromSlot and comes first, so the turn plays
            // before any movement.
            legs.AddRange(CreateOptionalRotationLeg(character, fromSlot, direction));
            legs.AddRange(movement.CreateLegs(fromSlot, direction));

            Slot destinationSlot = DetermineDestinationSlot(legs);
            if (destinationSlot.HasGoal())
            {
                legs.Add(CreateGoalReachedLeg(legs, destinationSlot));
            }

            var moveSequence = new MoveSequence(character, fromSlot, destinationSlot, direction, new Legs(legs));
            currentMoveSequence = moveSequence;

            pointers.MoveSequenceStarting(currentMoveSequence);
            // Only sequences that count as a move cost a move and get an undo entry.
            if (moveSequence.CountsAsMove())
            {
                gameMenu.DecrementMovesLeft();
                SaveMoveToUndoStack(originDirection, moveSequence);
            }

            return moveSequence;
        }

        private List<Leg> CreateOptionalRotationLeg(Character character, Slot fromSlot, Direction direction)
        {
            Direction originDirection = character.GetDirection();
            if (originDirection != direction)
            {
                RotationLegAnimation rotationLegAnimation = RotationLegAnimationFactory.Create(originDirection, direction);
                // The character's direction is changed as soon as the leg is built, not when the
                // turn animation plays.
                character.SetDirection(direction);
                return new List<Leg> { new Leg(rotationLegAnimation, fromSlot, fromSlot, characterRotationDuration) };
            }

            return new List<Leg>();
        }
        
        /// <summary>
        /// A STOP leg leaves the character where the leg started, so its from slot is the resting
        /// place; any other final leg ends on its to slot.
        /// </summary>
        private static Slot DetermineDestinationSlot(List<Leg> legs)
        {
            Leg lastLeg = legs.Last();
            return lastLeg.Type() == LegType.STOP ? lastLeg.from : lastLeg.to;
        }

        private Leg CreateGoalReachedLeg(List<Leg> legs, Slot destinationSlot)
        {
            Direction lastDirection = DetermineLastDirection(legs);
            var goalReachedLegAnimation = new GoalReachedLegAnimation(
                lastDirection, goalReachedTileRotationCurve, goalReachedCharacterScaleCurve
            );
            return new Leg(goalReachedLegAnimation, destinationSlot, destinationSlot, goalReachedAnimationDuration);
        }

        /// <summary>
        /// Walks back through the legs to the latest one whose slots are neighbours, which skips
        /// legs that stay on one slot. Example: a last leg from (2,3) to (3,3) gives
        /// Direction.Of(1, 0); if that leg is a STOP, the inverse direction is returned instead.
        /// </summary>
        private Direction DetermineLastDirection(List<Leg> legs)
        {
            for (int i = legs.Count - 1; i >= 0; i--)
            {
                Slot from = legs[i].from;
                Slot to = legs[i].to;

                if (to.IsNeighbor(from))
                {
                    Direction lastDirection = Direction.Of(to.x - from.x, to.z - from.z);
                    return legs[i].Type() == LegType.STOP ? lastDirection.Inverse() : lastDirection;
                }
            }

            // Reached only when no leg joins two neighbouring slots.
            throw new System.SystemException("Unable to determine last direction");
        }

        private void SaveMoveToUndoStack(Direction originDirection, MoveSequence moveSequence)
        {
            Character character = currentMoveSequence.GetCharacter();
            Slot originSlot = currentMoveSequence.GetOriginSlot();
            Slot destinationSlot = moveSequence.GetDestinationSlot();
            // The goal is still on the slot at this point, because UpdateLevelState runs later
            // from Update; this records whether the move will consume it.
            bool doesRemoveGoal = destinationSlot.HasGoal();

            MoveCommand undoCommand = new MoveCommand(
                charactersParent, character, originSlot, destinationSlot, originDirection, doesRemoveGoal
            );
            // Moves made during the hint tutorial are charged but never pushed, so undo cannot
            // reach them.
            if (!gameMenu.IsHintTutorialActive())
            {
                GetComponent<UndoManager>().Push(undoCommand);
            }
        }

        private void Update()
        {
            // Lingering sequences advance first, then the sequence that holds input.
            UpdateLingeringMoveSequences();
            UpdateCurrentMoveSequence();
        }

        private void UpdateLingeringMoveSequences()
        {
            if (lingeringMoveSequences.Count > 0)
            {
                // The loop runs backwards so that RemoveAt does not shift entries that have not
                // been visited yet.
                for (var i = lingeringMoveSequences.Count - 1; i >= 0; i--)
                {
                    if (lingeringMoveSequences[i].Apply(Time.deltaTime))
                    {
                        lingeringMoveSequences.RemoveAt(i);
                    }
                }
            }
        }

        private void UpdateCurrentMoveSequence()
        {
            if (currentMoveSequence != null)
            {
                // The sequence is applied before its started legs are read, so legs that begin
                // during this frame get their effects in the same frame.
                bool moveSequenceDone = currentMoveSequence.Apply(Time.deltaTime);

                var goalReached = false;
                ConsumeStartedLegs(ref goalReached);
                if (goalReached)
                {
                    HandleGoalReached();
                }

                // HandleGoalReached may hand the sequence to the lingering list and null it. This
                // check stops the end-of-move handling from running for a sequence that was handed
                // off.
                if (currentMoveSequence != null && moveSequenceDone)
                {
                    HandleMoveSequenceDone();
                }
            }
        }

        private void ConsumeStartedLegs(ref bool goalReached)
        {
            List<Leg> startedLegs = currentMoveSequence.GetStartedLegs();
            foreach (Leg leg in startedLegs)
            {
                fx.PlayLegAudio(currentMoveSequence.GetCharacter(), leg);

                if (leg.Type().IsBounce())
                {
                    Slot fromSlot = leg.from;
                    fromSlot.GetCharacter().TriggerBouncedOn();
                    Instantiate(bounceParticleEffect, fromSlot.ToPosition(), Quaternion.identity, transform);
                }

                if (leg.Type() == LegType.GOAL_REACHED)
                {
                    CreateParticleEffect(leg);
                    goalReached = true;
                }
            }

            // Clearing the started legs makes each leg's audio and effects fire exactly once.
            currentMoveSequence.ClearStartedLegs();
        }

        private void CreateParticleEffect(Leg leg)
        {
            // The goal effect is placed at floor height under the slot's grid position.
            var at = new Vector3(leg.from.x, 0, leg.from.z);
            Instantiate(goalReachedParticleEffect, at, Quaternion.identity);
        }

        private void HandleMoveSequenceDone()
        {
            // Goal handling may already have written the board, so this write is guarded to happen
            // once.
            EnsureLevelStateUpdated(currentMoveSequence);
            LevelPhase levelPhase = GetCurrentLevelPhase();

            if (levelPhase == LevelPhase.ONGOING)
            {
                EnableRestartAndReturnControl();
            }
            else
            {
                HandleLevelTerminated(levelPhase);
            }

            currentMoveSequence = null;
        }

        /// <summary>
        /// Runs when the goal leg starts, before the sequence ends. If the level continues, control
        /// returns at once and the rest of the animation lingers. If no goals remain, results are
        /// recorded and effects play, but the sequence stays current; the completion menu comes
        /// from HandleMoveSequenceDone when it finishes. Other phases are left for that handler.
        /// </summary>
        private void HandleGoalReached()
        {
            EnsureLevelStateUpdated(currentMoveSequence);
            LevelPhase levelPhase = GetCurrentLevelPhase();

            if (levelPhase == LevelPhase.ONGOING)
            {
                EnableRestartAndReturnControl();

                lingeringMoveSequences.Add(currentMoveSequence);
                currentMoveSequence = null;
            }
            else if (levelPhase == LevelPhase.LEVEL_COMPLETED)
            {
                analytics.LevelCompleted(currentLevel);
                analytics.ReportBrokenLevel(currentLevel.id, gameMenu.GetMovesLeft());
                progress.LevelCompleted(currentLevel.id);

                Instantiate(levelCompletedParticleEffect, theCamera.transform.position, Quaternion.identity, transform);
                fx.Play(fx.fireworks);
            }
        }

        /// <summary>
        /// The sequence's flag keeps the slot updates to exactly one per sequence, whichever
        /// handler runs first.
        /// </summary>
        private void EnsureLevelStateUpdated(MoveSequence moveSequence)
        {
            if (!moveSequence.HasUpdatedLevelState())
            {
                UpdateLevelState(moveSequence);
                moveSequence.SetHasUpdatedLevelState();
            }
        }

        /// <summary>
        /// The origin slot is always cleared. On a goal slot the goal is consumed and the character
        /// is not placed on the slot. On a slot without a platform the character is placed on no
        /// slot at all.
        /// </summary>
        private static void UpdateLevelState(MoveSequence moveSequence)
        {
            Slot originSlot = moveSequence.GetOriginSlot();
            Slot destinationSlot = moveSequence.GetDestinationSlot();
            Character character = moveSequence.GetCharacter();

            originSlot.ClearCharacter();
            if (destinationSlot.HasPlatform())
            {
                if (destinationSlot.HasGoal())
                {
                    destinationSlot.GoalReached();
                }
                else
                {
                    destinationSlot.SetCharacter(character);
                }
            }
        }

        /// <summary>
        /// Completion is checked first, so a move that clears the last goal with zero moves left
        /// counts as completed, not as out of moves.
        /// </summary>
        private LevelPhase GetCurrentLevelPhase()
        {
            /*If the last tile is reached, it cannot be considered as completion until
              after the movement stops in the last tile so that the last tile gets highlighted.*/
            Slot destinationSlot = currentMoveSequence.GetDestinationSlot();
            if (IsLevelCompleted())
            {
                return LevelPhase.LEVEL_COMPLETED;
            }
            
            if (!destinationSlot.HasPlatform())
            {
                return LevelPhase.DEATH;
            }
            
            if (!gameMenu.AnyMovesLeft())
            {
                return LevelPhase.OUT_OF_MOVES;
            }

            return LevelPhase.ONGOING;
        }

        private bool IsLevelCompleted()
        {
            // Every child of slotsParent must carry a Slot component. The level is complete only
            // when no slot still has a goal.
            foreach (Transform it in slotsParent.transform)
            {
                if (it.gameObject.GetComponent<Slot>().HasGoal())
                {
                    return false;
                }
            }

            return true;
        }

        private void EnableRestartAndReturnControl()
        {
            // Only moves that cost something notify the game menu. The pointers and input are
            // handed back in every case.
            if (currentMoveSequence.CountsAsMove())
            {
                gameMenu.ControlReturningAfterMove(pointers.ShouldOfferHint());
            }
            
            pointers.ControlReturned();
            GetComponent<InputManager>().ReturnControl();
        }

        private void HandleLevelTerminated(LevelPhase levelPhase)
        {
            if (levelPhase == LevelPhase.LEVEL_COMPLETED)
            {
                HandleLevelCompleted();
            }
            else if (levelPhase == LevelPhase.DEATH)
            {
                HandleFatalFall(currentMoveSequence.GetCharacter());
            }
            else if (levelPhase == LevelPhase.OUT_OF_MOVES)
            {
                HandleOutOfMoves();
            }
        }

        private void HandleLevelCompleted()
        {
            fx.Play(fx.levelCompleted);
            GetComponent<InputManager>().LevelCompleted();
            if (progress.IsLastLevel(currentLevel.id))
            {
                menus.Transition<AllLevelsCompletedMenu>();
            }
            else
            {
                menus.Transition<LevelCompletedMenu>();
            }
        }

        private void HandleFatalFall(Character character)
        {
            // The fallen character is hidden by scaling it to zero before the death menu opens.
            character.gameObject.ScaleToZero();
            menus.Transition<DeathMenu>();
        }

        private void HandleOutOfMoves()
        {
            fx.Play(fx.outOfMoves);
            menus.Transition<OutOfMovesMenu>();
        }

        /// <summary>
        /// Drops all sequences without writing board state or returning control.
        /// </summary>
        public void CancelAnyOngoingMovement()
        {
            currentMoveSequence = null;
            lingeringMoveSequences.Clear();
        }
    }
}
