/*
 * Lists the game's in-app purchases for the base Purchases class and applies each successful or
 * restored one. The five coin packs add their amount to the player's coins, the no-ads purchase
 * removes ads, and any other purchase is ignored. The progress reference must be set before a
 * purchase completes, because every handled case writes to it.
 */
using System.Collections.Generic;
using Lanravex.IAP;
using Game.Persistence;

namespace Game.IAP
{
    public class GamePurchases : Purchases
    {
        public Progress progress;

        public Purchase coinPack1;
        public Purchase coinPack2;
        public Purchase coinPack3;
        public Purchase coinPack4;
        public Purchase coinPack3Discount;

        public Purchase noAds;


        /// <summary>
        /// Builds a new list on each call with the five coin packs followed by the no-ads purchase.
        /// </summary>
        protected override List<Purchase> AllPurchases()
        {
            var allPurchases = new List<Purchase>();

            allPurchases.Add(coinPack1);
            allPurchases.Add(coinPack2);
            allPurchases.Add(coinPack3);
            allPurchases.Add(coinPack4);
            allPurchases.Add(coinPack3Discount);

            allPurchases.Add(noAds);

            return allPurchases;
        }

        protected override void HandleSuccessfullyPurchasedOrRestored(Purchase purchase)
        {
            if (purchase == coinPack1
                || purchase == coinPack2
                || purchase == coinPack3
                || purchase == coinPack4
                || purchase == coinPack3Discount)
            {
                // Each coin pack, including the discounted one, adds the amount its purchase
                // reports.
                progress.AddCoins(purchase.GetAmount());
            }
            else if (purchase == noAds)
            {
                progress.RemoveAds();
            }
        }
    }
}
