using Lanravex.Data.Events;
using Lanravex.Progress;
using Lanravex.UI.Core;
using Stubs.Ads;
using UnityEngine;

namespace Lanravex.Ads.Interstitials {
    /// <summary>
    /// Puts an interstitial ad before a transition.
    /// </summary>
    public class AdMenu : Menu {
        private const string PLACEMENT = "interstitial";

        public AbstractProgress progress;
        /// <summary>
        /// Seconds that must pass since the last interstitial (or the start) before the next one.
        /// </summary>
        [SerializeField] private float interval = 180;

        private float lastShownTime;

        /// <summary>
        /// Shows an interstitial first when ads are not removed and the interval has passed; the
        /// callback runs when it closes, or at once.
        /// </summary>
        public void ConsiderTransition(Callback callback) {
            if (progress.HaveAdsBeenRemoved() || Time.realtimeSinceStartup - lastShownTime < interval) {
                callback();
                return;
            }
            lastShownTime = Time.realtimeSinceStartup;
            AdNetwork.Show(PLACEMENT, watched => callback());
        }
    }
}
