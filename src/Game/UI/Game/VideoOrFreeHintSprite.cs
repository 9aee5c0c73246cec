/*
 * Shows either a video icon or a free icon, depending on whether ads have been removed. Awake
 * applies the stored status. Update then polls the progress object every frame and reapplies only
 * when the status differs from the cached flag.
 */
using Game.Persistence;
using UnityEngine;

namespace Game.UI.Game {
    public class VideoOrFreeHintSprite : MonoBehaviour {
        [SerializeField] private Progress progress;
        [SerializeField] private GameObject videoIcon;
        [SerializeField] private GameObject freeIcon;

        private bool adsRemoved;

        private void Awake() {
            AdRemovalStatusChanged(progress.HaveAdsBeenRemoved());
        }

        private void AdRemovalStatusChanged(bool newAdRemovalStatus) {
            adsRemoved = newAdRemovalStatus;
            freeIcon.SetActive(adsRemoved);
            videoIcon.SetActive(!adsRemoved);
        }

        private void Update() {
            var updatedStatus = progress.HaveAdsBeenRemoved();
            // Comparing with the cached flag avoids SetActive calls on frames where nothing
            // changed.
            if (adsRemoved != updatedStatus) {
                AdRemovalStatusChanged(updatedStatus);
            }
        }
    }
}
