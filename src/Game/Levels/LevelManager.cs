/*
 * Loads and runs game levels. Awake reads the saved current level and Start sets its themed
 * background and starts it. StartCurrentLevel stops movement and reads the level from resources,
 * then calls OpenLevel, which rebuilds the scene, clears undo history, sets the move counter and
 * moves the camera. It then runs the intro animation, particles, menu and pointers. Restart counts
 * restarts and may go through the skip-level menu and ad menu first, while switching levels needs
 * progress to report the level unlocked.
 */
using Lanravex.Data.Events;
using Lanravex.Extensions;
using Lanravex.Levels.Core;
using Lanravex.UI.Core;
using Game.Assets;
using Game.Cameras;
using Game.Guidance;
using Game.Persistence;
using Game.Tracking;
using Game.Undos;
using Game.UI.Game;
using UnityEngine;

namespace Game.Levels
{
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Move count used when the blueprint's solution string gives no solution.
        /// </summary>
        public const int DEFAULT_MOVES = 100;
        public LevelSpecificBackground levelSpecificBackground;
        public CameraPositioner cameraPositioner;
        public ThemeSelector themeSelector;
        public GameObject environmentParticlesParent;
        public Menus menus;
        public GameMenu gameMenu;
        public Progress progress;
        public GameAnalytics analytics;

        /// <summary>
        /// Set in Awake from progress and changed only by StartAsNewLevel; it is written back only
        /// when PersistCurrentLevel is called.
        /// </summary>
        public LevelId currentLevelId;
        /// <summary>
        /// Passed to analytics and the skip-level menu; reset to 0 whenever a different level
        /// starts.
        /// </summary>
        public int levelRestarts;

        private void Awake()
        {
            currentLevelId = progress.GetCurrentLevel();
        }

        private void Start()
        {
            SetBackgroundForCurrentLevel();
            StartCurrentLevel(true, true);
        }

        private void SetBackgroundForCurrentLevel()
        {
            Theme theme = themeSelector.SelectTheme(currentLevelId);
            levelSpecificBackground.SetBackgroundForLevel(currentLevelId, theme);
        }

        /// <summary>
        /// newLevel is false only for a restart, and gameStartingUp is true only from Start; both
        /// go on to Pointers.
        /// </summary>
        private void StartCurrentLevel(bool newLevel, bool gameStartingUp = false)
        {
            analytics.LevelStarted(currentLevelId, levelRestarts);
            // Stops movement and idles input before the scene is rebuilt, so nothing left from the
            // old layout acts on the new one.
            CancelAnyOngoingMovement();

            Level levelData = LevelReader.ReadFromResources(currentLevelId);

            Theme theme = themeSelector.SelectTheme(currentLevelId);
            // Uses immediate destruction here, while OpenLevel otherwise defaults to SAFE.
            LevelPopulation levelPopulation = OpenLevel(levelData.blueprint, theme, DestroyStrategy.IMMEDIATE);
            
            GetComponent<LevelIntroAnimation>().StartAnimation(levelPopulation);
            CreateEnvironmentParticles(theme);

            gameMenu.LevelStarted(levelData);
            GetComponent<Pointers>().InitializeForLevel(levelData, newLevel, gameStartingUp, gameMenu.IsHintTutorialActive());
        }

        private void CancelAnyOngoingMovement()
        {
            GetComponent<LevelMovement>().CancelAnyOngoingMovement();
            GetComponent<Game.Slots.InputManager>().SetIdle();
        }

        public LevelPopulation OpenLevel(
            LevelBlueprint levelBlueprint, Theme theme, DestroyStrategy destroyStrategy = DestroyStrategy.SAFE)
        {
            ClearSolution();
            LevelPopulation levelPopulation = GetComponent<LevelPopulator>()
                .PopulateFromBlueprint(levelBlueprint, theme, destroyStrategy);
            // Undo history is cleared after populating, so no undo refers to the previous layout.
            GetComponent<UndoManager>().Clear();

            SetMovesLeft(levelBlueprint);
            cameraPositioner.PositionForLevel(levelBlueprint);

            return levelPopulation;
        }

        private void ClearSolution()
        {
            GetComponent<Game.Slots.InputManager>().ClearSolution();
        }

        private void SetMovesLeft(LevelBlueprint levelBlueprint)
        {
            Solutions.Solution solution = Solutions.SolutionFactory.Create(levelBlueprint.metadata.solutionString);
            // With no parsable solution, the counter shows 100; otherwise it shows the solution's
            // move count.
            int moveCount = solution?.GetMoveCount() ?? DEFAULT_MOVES;
            gameMenu.SetMovesLeft(moveCount);
        }

        private void CreateEnvironmentParticles(Theme theme)
        {
            // Old particles are removed before the theme's new ones are placed at the camera's
            // position.
            environmentParticlesParent.ClearChildren(DestroyStrategy.SAFE);
            GameObject environmentParticles = Instantiate(theme.environmentParticles, environmentParticlesParent.transform);
            environmentParticles.transform.position = cameraPositioner.transform.position;
        }

        public void ActivateTutorialPointer()
        {
            GetComponent<Pointers>().ActivateTutorialPointer();
        }

        public void Restart()
        {
            // Incremented before the check, so the first restart passes 1 to the skip-level menu.
            levelRestarts++;
            var skipLevelMenu = menus.Get<UI.SkipLevel.SkipLevelMenu>();
            if (skipLevelMenu.ShouldBeDisplayed(currentLevelId, levelRestarts))
            {
                menus.Transition(skipLevelMenu);
            }
            else
            {
                ConfirmRestart();
            }
        }

        public void ConfirmRestart()
        {
            // The restart waits on the ad menu, which gets a once-only callback that runs
            // ConfirmRestartInternal.
            menus.Get<Lanravex.Ads.Interstitials.AdMenu>().ConsiderTransition(CallbackOnce
                .of(ConfirmRestartInternal));
        }

        private void ConfirmRestartInternal()
        {
            // The background is not reset because the level is unchanged.
            StartCurrentLevel(false);
            menus.Transition(gameMenu);
        }

        public void RestartLastLevel()
        {
            // Unlike Restart, this resets levelRestarts to 0 and redraws the background.
            StartAsNewLevel(currentLevelId);
        }

        public void ChangeToNextLevel()
        {
            LevelId nextLevelId = currentLevelId.Next();
            StartAsNewLevel(nextLevelId);
        }

        public void StartOrResumeLevel(LevelId levelId)
        {
            // Picking the current level does nothing, so its state is kept.
            if(!levelId.Equals(currentLevelId))
            {
                StartAsNewLevel(levelId);
            }   
        }
        
        private void StartAsNewLevel(LevelId newLevelId)
        {
            // A locked level is ignored silently and currentLevelId stays the same.
            if (progress.IsLevelUnlocked(newLevelId))
            {
                currentLevelId = newLevelId;
                levelRestarts = 0;
                SetBackgroundForCurrentLevel();
                StartCurrentLevel(true);
            }
        }

        public void PersistCurrentLevel()
        {
            progress.UpdateCurrentLevel(currentLevelId);
        }

        // ***
        // *** EDITOR METHODS
        // ***

        public void ClearFromEditor()
        {
            // Clears the scene, solution and camera, but leaves the move counter and undo history
            // as they are.
            GetComponent<LevelPopulator>().Clear(DestroyStrategy.IMMEDIATE);
            ClearSolution();
            cameraPositioner.Reset();
        }
    }
}
