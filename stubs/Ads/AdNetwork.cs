// Stand-in for the ad network SDK (interstitials and rewarded videos): every ad is "shown" at once and watched to its end.
using System;

namespace Stubs.Ads {
    public static class AdNetwork {
        public static bool IsReady(string placementId) => true;

        /// <summary>
        /// Prints the ad and reports it watched to its end (true).
        /// </summary>
        public static void Show(string placementId, Action<bool> watched) {
            Console.WriteLine("[ad] " + placementId + " shown, watched to its end");
            watched(true);
        }
    }
}
