using System.Collections.Generic;
using Stubs.Store;
using UnityEngine;

namespace Lanravex.IAP {
    /// <summary>
    /// Buys and restores products through the app store; what is paid or restored goes to the subclass.
    /// </summary>
    public abstract class Purchases : MonoBehaviour {
        protected abstract List<Purchase> AllPurchases();

        protected abstract void HandleSuccessfullyPurchasedOrRestored(Purchase purchase);

        /// <summary>
        /// Only a paid purchase is handled and runs the success callback.
        /// </summary>
        public void InitiatePurchase(Purchase purchase, ResultCallbacks callbacks) {
            AppStore.Purchase(purchase.productId, paid => {
                if (!paid) return;
                HandleSuccessfullyPurchasedOrRestored(purchase);
                callbacks.success();
            });
        }

        public void RestorePurchases() {
            AppStore.Restore(productId => {
                foreach (var purchase in AllPurchases())
                    if (purchase.productId == productId) HandleSuccessfullyPurchasedOrRestored(purchase);
            });
        }
    }
}
