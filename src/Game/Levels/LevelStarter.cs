/*
 * Loads a level's blueprint from resources, fills the board, resets undo history and the recorded
 * solution, sets the move counter and camera, then tells the game menu and guidance pointers that
 * a level began. Start runs on scene load and starts the persisted current level with
 * gameStartingUp set. Restart passes through the skip-level menu or the ad menu before
 * StartCurrentLevel runs again with newLevel false. Level changes go through StartAsNewLevel,
 * which checks unlock status, persists the new id and swaps the background before starting.
 * OpenLevel is public and takes its own destroy strategy.
 */
using Lanravex.Ads.Interstitials;
using Lanravex.Data.Events;
using Lanravex.Extensions;
using Lanravex.Levels.Core;
using Lanravex.UI.Core;
using Game.Assets;
using Game.Cameras;
using Game.Characters;
using Game.Constants;
using Game.Guidance;
using Game.Persistence;
using Game.Slots;
using Game.Tracking;
using Game.UI.Game;
using Game.UI.SkipLevel;
using Game.Undos;
using UnityEngine;

namespace Game.Levels {

    public class LevelStarter : MonoBehaviour {

        /// <summary>
        /// Fallback move budget that SetMovesLeft uses when the blueprint's solution string yields
        /// no solution.
        /// </summary>
        public const int DEFAULT_MOVES = 100;

        public CurrentLevel currentLevel;
        public LevelSpecificBackground levelSpecificBackground;
        public CameraPositioner cameraPositioner;
        public ThemeSelector themeSelector;
        public GameObject environmentParticlesParent;

        public Menus menus;
        public GameMenu gameMenu;

        public Progress progress;
        public GameAnalytics analytics;

        /// <summary>
        /// The background is set before the level starts so the board opens over the right theme.
        /// This is the only caller that passes gameStartingUp as true.
        /// </summary>
        private void Start() {
            SetBackgroundForCurrentLevel();
            StartCurrentLevel(true, true);
        }

        private void SetBackgroundForCurrentLevel() {
            Theme theme = themeSelector.SelectTheme(currentLevel.id);
            levelSpecificBackground.SetBackgroundForLevel(currentLevel.id, theme);
        }

        /// <summary>
        /// newLevel is false only when the same level is restarted through ConfirmRestartInternal.
        /// The other callers pass true.
        /// </summary>
        private void StartCurrentLevel(bool newLevel, bool gameStartingUp = false) {
            analytics.LevelStarted(currentLevel);
            // Cancels any running movement and returns input to idle before the board is rebuilt,
            // so no swipe or animation from the previous board carries over.
            CancelAnyOngoingMovement();
            Level level = LevelReader.ReadFromResources(currentLevel.id);
            Theme theme = themeSelector.SelectTheme(currentLevel.id);
            // Uses IMMEDIATE destruction here instead of OpenLevel's SAFE default.
            LevelPopulation levelPopulation = OpenLevel(level.blueprint, theme, DestroyStrategy.IMMEDIATE);
            GetComponent<LevelIntroAnimation>().StartAnimation(levelPopulation);
            CreateEnvironmentParticles(theme);
            gameMenu.LevelStarted(level);
            GetComponent<Pointers>().InitializeForLevel(level, newLevel, gameStartingUp, gameMenu.IsHintTutorialActive());
        }

        private void CancelAnyOngoingMovement() {
            GetComponent<LevelMovement>().CancelAnyOngoingMovement();
            GetComponent<InputManager>().SetIdle();
        }

        /// <summary>
        /// Shared setup for any blueprint: clears the recorded solution string, populates the
        /// board, empties undo history, sets moves left and positions the camera. It returns the
        /// population so that callers such as the intro animation can work on it.
        /// </summary>
        public LevelPopulation OpenLevel(LevelBlueprint levelBlueprint, Theme theme,
                DestroyStrategy destroyStrategy = DestroyStrategy.SAFE) {
            ClearSolution();
            LevelPopulation levelPopulation =
                GetComponent<LevelPopulator>().PopulateFromBlueprint(levelBlueprint, theme, destroyStrategy);
            GetComponent<UndoManager>().Clear();
            SetMovesLeft(levelBlueprint);
            cameraPositioner.PositionForLevel(levelBlueprint);
            return levelPopulation;
        }

        private void ClearSolution() {
            GetComponent<InputManager>().ClearSolution();
        }

        /// <summary>
        /// Moves left is the move count of the blueprint's stored solution. When the factory
        /// returns null, the ?? falls back to DEFAULT_MOVES, so a level without a usable solution
        /// string shows 100.
        /// </summary>
        private void SetMovesLeft(LevelBlueprint levelBlueprint) {
            Solutions.Solution solution = Solutions.SolutionFactory.Create(levelBlueprint.metadata.solutionString);
            int solutionLength = solution?.GetMoveCount() ?? DEFAULT_MOVES;
            gameMenu.SetMovesLeft(solutionLength);
        }

        /// <summary>
        /// Clears the parent's children first so repeated starts don't stack particle instances.
        /// The new instance is placed at the camera positioner's position.
        /// </summary>
        private void CreateEnvironmentParticles(Theme theme) {
            environmentParticlesParent.ClearChildren(DestroyStrategy.SAFE);
            GameObject instance = Instantiate(theme.environmentParticles, environmentParticlesParent.transform);
            instance.transform.position = cameraPositioner.transform.position;
        }

        public void ActivateTutorialPointer() {
            GetComponent<Pointers>().ActivateTutorialPointer();
        }

        /// <summary>
        /// The restart is recorded on currentLevel before anything else. If the skip-level menu
        /// should show, the menu transitions there with no callback and no restart happens here;
        /// otherwise the restart goes straight to ConfirmRestart.
        /// </summary>
        public void Restart() {
            currentLevel.Restarted();
            SkipLevelMenu skipLevelMenu = menus.Get<SkipLevelMenu>();
            if (skipLevelMenu.ShouldBeDisplayed())
                menus.Transition(skipLevelMenu, null);
            else
                ConfirmRestart();
        }

        /// <summary>
        /// The ad menu decides whether an ad comes first, and ConfirmRestartInternal is handed over
        /// as its continuation.
        /// </summary>
        public void ConfirmRestart() {
            menus.Get<AdMenu>()
                .ConsiderTransition(CallbackOnce.of(ConfirmRestartInternal));
        }

        /// <summary>
        /// Starts the same level again with newLevel false, then returns to the game menu.
        /// </summary>
        private void ConfirmRestartInternal() {
            StartCurrentLevel(false);
            menus.Transition(gameMenu, null);
        }

        /// <summary>
        /// Goes through StartAsNewLevel with the current id, so unlike Restart it skips the
        /// skip-level and ad menus and starts with newLevel true.
        /// </summary>
        public void RestartLastLevel() {
            StartAsNewLevel(currentLevel.id);
        }

        public void ChangeToNextLevel() {
            LevelId nextLevelId = currentLevel.id.Next();
            StartAsNewLevel(nextLevelId);
        }

        /// <summary>
        /// Does nothing when the id matches the current level, which leaves the running board as it
        /// is.
        /// </summary>
        public void StartOrResumeLevel(LevelId levelId) {
            if (!levelId.Equals(currentLevel.id))
                StartAsNewLevel(levelId);
        }

        /// <summary>
        /// A locked level is ignored and nothing changes. For an unlocked level the new id is
        /// persisted before the level is built.
        /// </summary>
        private void StartAsNewLevel(LevelId newLevelId) {
            if (progress.IsLevelUnlocked(newLevelId)) {
                currentLevel.ChangeTo(newLevelId);
                currentLevel.Persist();
                SetBackgroundForCurrentLevel();
                StartCurrentLevel(true);
            }
        }

        //Only used from the level editor.
        public void ClearFromEditor() {
            // Removes the population immediately and resets the camera. Unlike OpenLevel, it
            // leaves undo history and the move counter untouched.
            GetComponent<LevelPopulator>().Clear(DestroyStrategy.IMMEDIATE);
            ClearSolution();
            cameraPositioner.Reset();
        }

    }

}
