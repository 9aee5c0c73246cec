using System;
using Lanravex.Data.Core;

namespace Lanravex.Levels.Core {

    /// <summary>
    /// A level, by its 1-based pack and level numbers; equal when both numbers are equal.
    /// </summary>
    [Serializable]
    public class LevelId : Duplicable<LevelId> {

        public int packNo;
        public int levelNo;

        public LevelId(int packNo, int levelNo) {
            this.packNo = packNo;
            this.levelNo = levelNo;
        }

        /// <summary>
        /// The next level of the same pack.
        /// </summary>
        public LevelId Next() {
            return new LevelId(packNo, levelNo + 1);
        }

        public LevelId Previous() {
            return new LevelId(packNo, levelNo - 1);
        }

        public LevelId Copy() {
            return new LevelId(packNo, levelNo);
        }

        /// <summary>
        /// One number per level across packs: pack 1 level 7 is 1007.
        /// </summary>
        public int AnalyticsIndex() {
            return packNo * 1000 + levelNo;
        }

        public override bool Equals(object obj) {
            return obj is LevelId other && other.packNo == packNo && other.levelNo == levelNo;
        }

        public override int GetHashCode() {
            return AnalyticsIndex();
        }

    }

}
