/*
 * The shop. The coin inventory animates in and out with the menu, and the no-ads button shows only
 * while ads haven't been removed. A successful coin purchase updates the coin count. A successful
 * no-ads purchase hides that button and plays a sound. Return goes to the previous menu, so the
 * shop returns to whichever menu opened it.
 */
using Lanravex.IAP;
using Lanravex.UI.Core;
using Game.Audio;
using Game.Persistence;
using Game.UI.Common;
using UnityEngine;

namespace Game.UI.Shop {
    public class ShopMenu : Menu {
        public Progress progress;
        public Purchases purchases;
        public Purchase noAdsPurchase;
        public CoinInventory coinInventory;
        public GameFx fx;
        public GameObject noAdsButton;

        public override void TransitionInStarting() {
            coinInventory.StartAnimatingIn();
            // Rechecked on every entry, so a purchase made elsewhere also hides the button.
            noAdsButton.SetActive(!progress.HaveAdsBeenRemoved());
        }

        public override void TransitionOutStarting() {
            coinInventory.StartAnimatingOut();
        }

        public void PurchaseCoinsClicked(Purchase purchase) {
            purchases.InitiatePurchase(purchase, ResultCallbacks.SuccessOnly(CoinsPurchasedSuccessfully));
        }

        private void CoinsPurchasedSuccessfully() {
            coinInventory.CountIfCoinsChanged();
        }

        public void PurchaseNoAdsClicked() {
            purchases.InitiatePurchase(noAdsPurchase,
                ResultCallbacks.SuccessOnly(NoAdsPurchasedSuccessfully));
        }

        private void NoAdsPurchasedSuccessfully() {
            // Hidden at once on success instead of waiting for the next visit.
            noAdsButton.SetActive(false);
            fx.Play(fx.noAdsPurchased);
        }

        public void ReturnClicked() {
            menus.TransitionToPrevious();
        }
    }
}
