/*
 * Controls the hint button, its choice buttons and an attention arrow for the current level.
 * LevelStarted parses the level's solution and clears the per-attempt hint flag. Refresh, called
 * after moves, shows or hides the button. It also decides whether to spawn the arrow, using the
 * restart count, earlier hints and how far the player is through the solution.
 */
using Lanravex.Animation;
using Lanravex.Extensions;
using Lanravex.UI.State;
using Game.Levels;
using Game.Solutions;
using UnityEngine;

namespace Game.UI.Game
{
    public class HintPanel : MonoBehaviour
    {

        public TransitionButton hintButton;
        public HintChoices hintChoices;
        public GameObject attentionArrowPrefab;
        public CurrentLevel currentLevel;
        public HintTutorial hintTutorial;
		/// <summary>
		/// First restart count at which the arrow may appear.
		/// </summary>
		public int restartsBeforeFirstAttentionArrow;
		/// <summary>
		/// Number of restarts between arrow appearances; it must be non-zero because it is used as
		/// the divisor of %.
		/// </summary>
		public int attentionArrowFrequency;

        private Solution solution;
        /// <summary>
        /// Set by HintAdded and cleared by LevelStarted, so once a hint is bought or watched the
        /// arrow keeps coming back until the next start.
        /// </summary>
        private bool hintTakenThisAttempt;
        private GameObject currentAttentionArrow;

        public void LevelStarted(Level level)
        {
            solution = SolutionFactory.Create(level.blueprint.metadata.solutionString);
            hintTakenThisAttempt = false;
        }

        public void Refresh(bool shouldOfferHint, int movesPerformed)
        {
            hintButton.SetVisibleAnimating(shouldOfferHint);
            hintChoices.Hide();
            ShowOrHideArrow(shouldOfferHint, movesPerformed);
        }

        private void ShowOrHideArrow(bool shouldOfferHint, int movesPerformed)
        {
            // The arrow needs a hint on offer, either a matching restart count or an earlier hint
            // in this attempt, at least two solution moves still ahead, and no running tutorial.
            // With a 5-move solution, for example, it can show after 3 moves but not after 4.
            bool showArrow = shouldOfferHint &&
                (ShouldDisplayAttentionArrowBasedOnRestartCount() || hintTakenThisAttempt) &&
                movesPerformed < (solution.GetMoveCount() - 1) && !hintTutorial.IsActive();
            if (showArrow)
            {
                currentAttentionArrow = Instantiate(attentionArrowPrefab, transform);
                currentAttentionArrow.ScaleToZero();
            }
            else
            {
                RemoveAnyAttentionArrow();
            }
        }

        private bool ShouldDisplayAttentionArrowBasedOnRestartCount()
        {
            // With restartsBeforeFirstAttentionArrow 2 and attentionArrowFrequency 3, the arrow is
            // due on restarts 2, 5, 8 and so on.
            return currentLevel.restarts >= restartsBeforeFirstAttentionArrow &&
                (currentLevel.restarts - restartsBeforeFirstAttentionArrow) % attentionArrowFrequency == 0;
        }

        private void RemoveAnyAttentionArrow()
        {
            if (currentAttentionArrow != null)
            {
                LoopableAnimation[] loopableAnimations = currentAttentionArrow.GetComponents<LoopableAnimation>();
                foreach (LoopableAnimation loopableAnimation in loopableAnimations)
                {
                    // The looping animations are stopped before RemoveAnimation takes over the
                    // arrow.
                    loopableAnimation.enabled = false;
                }
                currentAttentionArrow.GetComponent<RemoveAnimation>().Remove();
                // Dropping the reference makes later calls do nothing.
                currentAttentionArrow = null;
            }
        }

        public void HintClicked()
        {
            hintChoices.ToggleAnimating();
            RemoveAnyAttentionArrow();
        }

        public void HintAdded()
        {
            hintButton.SetVisibleAnimating(false);
            hintChoices.Hide();
            hintTakenThisAttempt = true;
        }

        /// <summary>
        /// Tutorial hints leave the choices and hintTakenThisAttempt untouched.
        /// </summary>
        public void TutorialHintAdded()
        {
            hintButton.SetVisibleAnimating(false);
        }

        public void HighlightVideoHintTimer()
        {
            hintChoices.HighlightVideoHintTimer();
        }

    }
}
