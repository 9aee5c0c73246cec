/*
 * Pair of hint buttons, coin and video, that open and close together; visible records which way
 * the last toggle went.
 */
using Lanravex.Ads.Rewarded;
using Lanravex.Items;
using Lanravex.UI.State;
using Game.Persistence;
using UnityEngine;

namespace Game.UI.Game
{
    public class HintChoices : MonoBehaviour
    {
        public TransitionButton coinButton;
        public TransitionButton videoButton;
        public RegenerationTimer videoHintTimer;
        public RewardedVideo rewardedVideo;
        public Progress progress;

        private bool visible;

        public void Hide()
        {
            coinButton.SetVisibleAnimating(false);
            videoButton.SetVisibleAnimating(false);
            visible = false;
        }

        public void ToggleAnimating()
        {
            visible = !visible;
            if (visible)
            {
                coinButton.SetVisibleAnimating(true);
                // The video option appears only when ads have been removed or a rewarded video is
                // ready.
                videoButton.SetVisibleAnimating(progress.HaveAdsBeenRemoved() || rewardedVideo.IsAvailable());
                // The regeneration timer is refreshed each time the choices open, so it shows the
                // current wait.
                videoHintTimer.Refresh();
            }
            else
            {
                Hide();
            }
        }

        public void HighlightVideoHintTimer()
        {
            videoHintTimer.Highlight();
        }

    }
}
