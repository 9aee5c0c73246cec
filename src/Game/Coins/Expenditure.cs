/*
 * Groups the shared progress, coin display, menus and sound effects that coin-spending components
 * reach through one reference.
 */
using Lanravex.Audio;
using Lanravex.UI.Core;
using Game.Persistence;
using Game.UI.Common;
using UnityEngine;

namespace Game.Coins
{
    public class Expenditure : MonoBehaviour
    {
        public Progress progress;
        public CoinInventory coinInventory;
        public Menus menus;
        public Fx fx;
    }
}
