/*
 * Extends the debug options with serialized references to progress, menus and a level count, and
 * answers whether solutions should be shown.
 */
using Lanravex.Debugging;
using Game.Persistence;
using Game.UI.Rate;
using Game.UI.Sale;
using Game.UI.SkipLevel;
using UnityEngine;

namespace Game.Debugging
{
    public class GameDebugOptions : DebugOptions
    {
        [SerializeField] Progress progress;

        [SerializeField] ProgressAction progressAction;

        [SerializeField] int levelCount;

        [SerializeField] bool displaySolutions;

        [SerializeField] SkipLevelMenu skipLevelMenu;

        [SerializeField] RateMenu rateMenu;

        [SerializeField] SaleMenu saleMenu;

        /// <summary>
        /// Always returns false, whatever the serialized displaySolutions value is, so Pointers
        /// takes the level's own pointer count.
        /// </summary>
        public bool ShouldDisplaySolutions()
        {
            return false;
        }
    }
}
