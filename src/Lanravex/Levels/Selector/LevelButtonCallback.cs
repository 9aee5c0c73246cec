/*
 * Receives level button actions; MainMenu implements it to start and unlock levels.
 */
using Lanravex.Levels.Core;

namespace Lanravex.Levels.Selector {
    public interface LevelButtonCallback {
        void StartOrResumeLevel(LevelId levelId);
        void LevelUnlocked(LevelId levelId);
    }
}
