/*
 * Serializable save record of player progress: the current level, completed levels, coins, the
 * regenerating video-hint status and three one-time flags. Copy calls Copy on the level id, the
 * completed list and the hint status, passes the int and bool fields through by value, and builds
 * a new instance from the results.
 */
using System;
using Lanravex.Data.Core;
using Lanravex.Extensions;
using Lanravex.Items;
using Lanravex.Levels.Core;
using System.Collections.Generic;

namespace Game.Persistence {

    [Serializable]
    public class ProgressFile : Duplicable<ProgressFile> {

        public LevelId currentLevel;
        public List<LevelId> completedLevels;

        public int coins;
        public RegeneratingItemStatus videoHints;

        public bool noAds;
        public bool ratedGame;
        public bool visitedFacebookPage;

        public ProgressFile(
                LevelId currentLevel,
                List<LevelId> completedLevels,
                int coins,
                RegeneratingItemStatus videoHints,
                bool noAds,
                bool ratedGame,
                bool visitedFacebookPage) {
            this.currentLevel = currentLevel;
            this.completedLevels = completedLevels;
            this.coins = coins;
            this.videoHints = videoHints;
            this.noAds = noAds;
            this.ratedGame = ratedGame;
            this.visitedFacebookPage = visitedFacebookPage;
        }

        public ProgressFile Copy() {
            return new ProgressFile(
                currentLevel.Copy(),
                completedLevels.Copy(),
                coins,
                videoHints.Copy(),
                noAds,
                ratedGame,
                visitedFacebookPage
            );
        }

    }

}
