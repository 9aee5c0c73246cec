/*
 * Picks a visual theme for a level. It takes the first configuration whose packNo matches the
 * level's pack, then returns the theme of the first range whose levelNo is at least the level's
 * number, and falls back to defaultTheme otherwise.
 */
using System;
using Lanravex.Levels.Core;
using Game.Assets;
using System.Linq;
using UnityEngine;

namespace Game.Levels {

    public class ThemeSelector : MonoBehaviour {

        public Theme defaultTheme;
        public PackThemeConfiguration[] packThemeConfigurations;

        public Theme SelectTheme(LevelId levelId) {
            PackThemeConfiguration configuration = packThemeConfigurations.FirstOrDefault(
                packTheme => packTheme.packNo == levelId.packNo
            );

            // Ranges act as upper bounds read in array order, so they need ascending levelNo. For
            // example, ranges {10: A, 20: B} give A for level 7, B for level 15 and the default
            // for level 25.
            if (configuration != null)
                foreach (ThemeRange range in configuration.ranges)
                    if (levelId.levelNo <= range.levelNo)
                        return range.theme;

            return defaultTheme;
        }

    }

    [Serializable]
    public class PackThemeConfiguration {
        
        public int packNo;
        public ThemeRange[] ranges;

    }

    [Serializable]
    public class ThemeRange {

        public int levelNo;
        public Theme theme;

    }

}
