/*
 * Sends level progress and monetization events through Unity Analytics, but only when the
 * inherited isEnabled flag is set. The start time, tracked level and extra-move flag are static,
 * so every instance shares them. LevelStarted sets them and CoinMove sets the flag; LevelCompleted
 * and ReportBrokenLevel read them. Completion events fire only while Progress still lists the
 * level as uncompleted, so repeat completions are not reported.
 */
using System.Collections.Generic;
using Lanravex.Data.Time;
using Lanravex.Levels.Core;
using Lanravex.Tracking;
using Game.Levels;
using Game.Persistence;
using UnityEngine.Analytics;

namespace Game.Tracking
{
    public class GameAnalytics : LanravexAnalytics
    {
        public Progress progress;

        /// <summary>
        /// Values passed as the menu parameter of LevelSkipped.
        /// </summary>
        public static string MENU_MAIN = "main";
        public static string MENU_SKIP = "skip";

        private static long levelStartedTime;
        private static LevelId trackedLevelId;
        private static bool extraMovePurchased;

        public void LevelStarted(CurrentLevel currentLevel)
        {
            if (isEnabled)
            {
                LevelId levelId = currentLevel.id;
                // Timing starts only on the first attempt (restarts 0) of an uncompleted level.
                // Restarts keep the earlier start time, so the reported time covers every attempt.
                if (!progress.IsLevelCompleted(levelId) && currentLevel.restarts == 0)
                {
                    levelStartedTime = Times.Now();
                    trackedLevelId = levelId;
                }
                // The flag is reset on every start, restarts included, so a move bought in one
                // attempt does not silence broken-level reports in the next.
                extraMovePurchased = false;
            }
        }

        public void LevelCompleted(CurrentLevel currentLevel)
        {
            LevelId levelId = currentLevel.id;
            if (isEnabled && !progress.IsLevelCompleted(levelId))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("restarts", currentLevel.restarts);
                // The time is added only when LevelStarted last timed this same level; otherwise
                // only restarts is sent.
                if (levelId.Equals(trackedLevelId))
                {
                    parameters.Add("time", Times.SecondsSince(levelStartedTime));
                }
                AnalyticsEvent.LevelComplete(levelId.AnalyticsIndex(), parameters);
            }
        }

        public void LevelSkipped(LevelId levelId, string menu)
        {
            if (isEnabled)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("menu", menu);
                AnalyticsEvent.LevelSkip(levelId.AnalyticsIndex(), parameters);
            }
        }

        public void ReportBrokenLevel(LevelId levelId, int movesLeft)
        {
            // Not reported once an extra move has been bought in this attempt, or when no moves
            // remain.
            if (isEnabled && !extraMovePurchased && movesLeft > 0)
            {
                Dictionary<string, object> parameters = CreateLevelIndexParameter(levelId);
                parameters.Add("moves_left", movesLeft);
                AnalyticsEvent.Custom("level_broken", parameters);
            }
        }

        public void CoinHint(LevelId levelId)
        {
            CustomLevelEvent(levelId, "coin_hint");
        }

        public void CoinMove(LevelId levelId)
        {
            extraMovePurchased = true;
            CustomLevelEvent(levelId, "coin_move");
        }

        public void VideoHint(LevelId levelId)
        {
            CustomLevelEvent(levelId, "video_hint");
        }

        public void RateYes(LevelId levelId)
        {
            CustomLevelEvent(levelId, "rate_yes");
        }

        public void RateNo(LevelId levelId)
        {
            CustomLevelEvent(levelId, "rate_no");
        }

        /// <summary>
        /// Shared base for the custom events: a dictionary holding level_index from AnalyticsIndex.
        /// </summary>
        private static Dictionary<string, object> CreateLevelIndexParameter(LevelId levelId)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("level_index", levelId.AnalyticsIndex());
            return parameters;
        }

        private void CustomLevelEvent(LevelId levelId, string eventName)
        {
            if (isEnabled)
            {
                Dictionary<string, object> parameters = CreateLevelIndexParameter(levelId);
                AnalyticsEvent.Custom(eventName, parameters);
            }
        }

    }
}
