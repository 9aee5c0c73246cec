using Lanravex.Data.Events;
using Stubs.Ads;
using UnityEngine;

namespace Lanravex.Ads.Rewarded {
    /// <summary>
    /// A rewarded video ad.
    /// </summary>
    public class RewardedVideo : MonoBehaviour {
        private const string PLACEMENT = "rewardedVideo";

        public bool IsAvailable() => AdNetwork.IsReady(PLACEMENT);

        /// <summary>
        /// The reward is given only when the video is watched to its end.
        /// </summary>
        public void Display(Callback rewardCallback) {
            AdNetwork.Show(PLACEMENT, watched => {
                if (watched) rewardCallback();
            });
        }
    }
}
