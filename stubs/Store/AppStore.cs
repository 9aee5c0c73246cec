// Stand-in for the app store's billing service: every purchase and restore answers unpaid/failed.
using System;
using System.Collections.Generic;

namespace Stubs.Store {
    public static class AppStore {
        /// <summary>
        /// Test-only switch: when a test sets it, purchases are paid. Nothing else sets it.
        /// </summary>
        public static bool PayInTests;

        private static readonly List<string> paid = new List<string>();

        public static void Purchase(string productId, Action<bool> result) {
            Console.WriteLine("[store] purchase " + productId + (PayInTests ? ": paid" : ": unpaid, failed"));
            if (PayInTests) paid.Add(productId);
            result(PayInTests);
        }

        /// <summary>
        /// Hands back the products paid in this process; without any, the restore fails.
        /// </summary>
        public static void Restore(Action<string> restored) {
            Console.WriteLine("[store] restore: " + (paid.Count == 0 ? "failed, nothing paid" : string.Join(", ", paid)));
            foreach (var productId in paid.ToArray()) restored(productId);
        }
    }
}
