/*
 * Tracks the level being played and how often it was restarted. The id is loaded from progress in
 * Awake, while ChangeTo and Restarted change it only in memory. Persist writes the id back to
 * progress.
 */
using System;
using Lanravex.Levels.Core;
using Game.Persistence;
using Game.UI.Game;
using UnityEngine;

namespace Game.Levels
{
    public class CurrentLevel : MonoBehaviour
    {
        public Progress progress;

        public LevelId id;
        public int restarts;

        void Awake()
        {
            id = progress.GetCurrentLevel();
        }

        public void ChangeTo(LevelId newLevelId)
        {
            id = newLevelId;
            // Switching levels starts the restart count from zero again.
            restarts = 0;
        }

        public void Restarted()
        {
            restarts += 1;
        }

        public void Persist()
        {
            progress.UpdateCurrentLevel(id);
        }
    }
}
