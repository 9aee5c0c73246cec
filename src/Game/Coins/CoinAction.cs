/*
 * Charges coins for an action: if the player holds at least the cost, it plays the success sound,
 * deducts the coins, refreshes the coin display and runs the action. Otherwise it plays the fail
 * sound and opens the shop menu. For example, a cost of 50 with 40 coins opens the shop.
 */
using Lanravex.Assets.Core;
using Game.Persistence;
using Game.UI.Common;
using Game.UI.Shop;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Coins
{
    public class CoinAction : MonoBehaviour
    {
        public Expenditure expenditure;
        public IntegerAsset cost;
        public AudioClip successSound;
        public AudioClip failSound;
        public UnityEvent action;

        public void Trigger()
        {
            var e = expenditure;
            var cost = this.cost.value;

            if (e.progress.GetCoins() >= cost)
            {
                e.fx.Play(successSound);
                // Coins are subtracted before the inventory animation so it sees the new total.
                e.progress.SubtractCoins(cost);
                e.coinInventory.AnimateIfCoinsChanged();
                action.Invoke();
            }
            else
            {
                e.fx.Play(failSound);
                e.menus.Transition<ShopMenu>();
            }
        }
    }
}
