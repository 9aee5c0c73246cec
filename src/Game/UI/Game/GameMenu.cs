/*
 * In-game HUD that forwards the level's state to its widgets: the moves-left counter, the restart
 * and undo buttons, the hint panel and the hint tutorial. Game code calls LevelStarted, then
 * ControlReturningAfterMove and RefreshHintPanel after moves. The button handlers route undo
 * through AdMenu and grant hints from the tutorial, rewarded videos or coins. Each video or coin
 * hint is reported to GameAnalytics.
 */
using Lanravex.Ads.Interstitials;
using Lanravex.Ads.Rewarded;
using Lanravex.Assets.Texts.Components;
using Lanravex.Data.Events;
using Lanravex.UI.Core;
using Lanravex.UI.State;
using Game.Audio;
using Game.Guidance;
using Game.Levels;
using Game.Persistence;
using Game.Slots;
using Game.Tracking;
using Game.UI.Main;
using Game.Undos;
using UnityEngine;

namespace Game.UI.Game
{
    public class GameMenu : Menu
    {

        public CurrentLevel currentLevel;
        public LevelStarter levelStarter;
        public InputManager inputManager;
        public UndoManager undoManager;
        public Pointers pointers;
        public MovesLeft movesLeft;
        public HintPanel hintPanel;
        public LocalizedTemplateText currentLevelText;
        public HintTutorial hintTutorial;
        public DisableableButton restartButton;
        public DisableableButton undoButton;
        public GameFx fx;
        public RewardedVideo rewardedVideo;
        public Progress progress;
        public GameAnalytics analytics;

        public override void TransitionInDone()
        {
            // Input returns to idle each time this menu finishes appearing.
            inputManager.SetIdle();
        }

        public void LevelStarted(Level level)
        {
            hintPanel.LevelStarted(level);
            currentLevelText.Populate(level.id.levelNo);
            hintTutorial.LevelStarted(level);
            // Restart stays disabled until ControlReturningAfterMove re-enables it after the first
            // move.
            SetRestartEnabled(false);
        }

        public void SetRestartEnabled(bool enabled)
        {
            restartButton.SetEnabled(enabled);
        }

        public void SetUndoEnabled(bool enabled)
        {
            undoButton.SetEnabled(enabled);
        }

        public int GetMovesLeft()
        {
            return movesLeft.GetMovesLeft();
        }

        public bool AnyMovesLeft()
        {
            return movesLeft.AnyMovesLeft();
        }

        public void SetMovesLeft(int levelMoves)
        {
            movesLeft.SetValue(levelMoves);
        }

        public void IncrementMovesLeft()
        {
            movesLeft.Increment();
        }

        public void DecrementMovesLeft()
        {
            movesLeft.Decrement();
        }

        public void ControlReturningAfterMove(bool shouldOfferHint)
        {
            SetRestartEnabled(true);
            hintTutorial.ControlReturningAfterMove(shouldOfferHint);
        }

        public void RefreshHintPanel(bool shouldOfferHint, int movesPerformed)
        {
            hintPanel.Refresh(shouldOfferHint, movesPerformed);
        }

        public void UndoClicked()
        {
            // AdMenu gets the chance to show an ad first; PerformUndo is passed to it as the
            // callback, wrapped by CallbackOnce.of.
            menus.Get<AdMenu>().ConsiderTransition(CallbackOnce.of(PerformUndo));
        }

        private void PerformUndo()
        {
            menus.Transition(this);
            undoManager.Undo();
        }

        public void HintClicked()
        {
            // While the tutorial runs, the hint is free: the tutorial texts are hidden, a pointer
            // hint is added and only the hint button is hidden. Outside the tutorial, the click
            // just toggles the coin and video choices.
            if (hintTutorial.IsActive())
            {
                hintTutorial.HintClicked();
                pointers.AddHint();
                hintPanel.TutorialHintAdded();
                fx.Play(fx.hint);
            }
            else
            {
                hintPanel.HintClicked();
            }
        }

        public void VideoHintClicked()
        {
            // A video hint needs a remaining charge in progress.videoHints; without one, the
            // regeneration timer is highlighted instead.
            if (progress.HasRemaining(progress.videoHints))
            {
                // Players who removed ads get the hint at once; others get it only through the
                // rewarded video callback.
                if (progress.HaveAdsBeenRemoved())
                {
                    VideoHintTriggered();
                }
                else
                {
                    rewardedVideo.Display(VideoHintTriggered);
                }
            }
            else
            {
                hintPanel.HighlightVideoHintTimer();
            }
        }

        private void VideoHintTriggered()
        {
            // A charge is consumed only when the hint is actually granted, not when the video is
            // requested.
            progress.Consume(progress.videoHints);
            pointers.AddHint();
            hintPanel.HintAdded();
            fx.Play(fx.hint);
            analytics.VideoHint(currentLevel.id);
        }

        /// <summary>
        /// Grants the hint and reports it; no video charge is consumed here.
        /// </summary>
        public void CoinHintTriggered()
        {
            pointers.AddHint();
            hintPanel.HintAdded();
            analytics.CoinHint(currentLevel.id);
        }

        public void RestartClicked()
        {
            levelStarter.Restart();
        }

        public void MainMenuClicked()
        {
            // The main menu is refreshed before the transition so that it shows the current level.
            menus.Get<MainMenu>().RefreshForCurrentLevel();
            menus.Transition<MainMenu>();
        }

        public bool IsHintTutorialActive()
        {
            return hintTutorial.IsActive();
        }

        public override void BackButtonPressed()
        {
            // Back is ignored while input is busy or while the tutorial veil is visible.
            if (inputManager.GetState() == InputManager.State.IDLE && !hintTutorial.InForeground())
            {
                base.BackButtonPressed();
            }
        }

    }
}
