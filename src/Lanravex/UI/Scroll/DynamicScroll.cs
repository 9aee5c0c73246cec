/*
 * Virtualizes a horizontal ScrollRect. Items sit at fixed spacing along the content, and only
 * those within view, plus a margin, are instantiated and active. RefreshForIndex clears the
 * content, sizes it for the item count, centres the given index and creates the visible items.
 * Update repeats the visibility pass whenever the scroll has moved more than movementThreshold
 * since the last pass. Items come lazily from the ItemInstantiator and, once made, are only
 * deactivated when they leave view. Only the horizontal orientation does any layout.
 */
using Lanravex.Data.Events;
using Lanravex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.Scroll {

    [RequireComponent(typeof(ScrollRect))]
    public class DynamicScroll : MonoBehaviour {

        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private RectTransform content;

        [SerializeField] private ScrollOrientation orientation;
        [SerializeField] private float spacing;
        [SerializeField] private float margin;
        [SerializeField] private ItemInstantiator instantiator;
        [SerializeField] private float visibilityMargin;
        [SerializeField] private float movementThreshold;

        /// <summary>
        /// Holds one slot per item index. A slot stays null until its item first comes into view.
        /// </summary>
        private GameObject[] items;
        /// <summary>
        /// The scroll X at the last visibility pass, which Update compares against.
        /// </summary>
        private float latestScrollPosition;

        public void RefreshForIndex(int index, int itemCount) {
            ResetState(itemCount);
            UpdateContentSize();
            SetPositionForCurrentIndex(index);
            UpdateItems();
        }

        private void ResetState(int itemCount) {
            // Discards previously created items together with the old slot array.
            content.ClearChildren(DestroyStrategy.SAFE);
            items = new GameObject[itemCount];
        }

        private void UpdateContentSize() {
            // Margins frame the centres of the first and last item. For example, 5 items with
            // spacing 100 and margin 50 give 50 + 400 + 50 = 500.
            float contentLength = margin + spacing * (items.Length - 1) + margin;
            if (orientation == ScrollOrientation.HORIZONTAL) {
                content.sizeDelta = new Vector2(contentLength, content.sizeDelta.y);
            }
        }

        private void SetPositionForCurrentIndex(int index) {
            if (orientation == ScrollOrientation.HORIZONTAL) {
                float scrollWindowWidth = GetScrollAreaWidth();
                float currentPosition = margin + spacing * index;
                // Inertia stays off until TransitionInDone turns it back on.
                scrollRect.inertia = false;
                // For example, margin 50, spacing 100, index 2 and a 400-wide window put the item
                // centre at 250. Content X becomes -250 + 200 = -50, so the item sits mid-window.
                content.anchoredPosition = content.anchoredPosition.WithX(-currentPosition + scrollWindowWidth / 2);
            }
        }

        private float GetScrollAreaWidth() {
            return GetComponent<RectTransform>().rect.width;
        }

        private void UpdateItems() {
            // Items is null until the first RefreshForIndex.
            if (items == null) return;
            if (orientation != ScrollOrientation.HORIZONTAL) return;
            
            float scrollWidth = GetScrollAreaWidth();
            float scrollX = GetScrollX();

            latestScrollPosition = scrollX;
            for (int i = 0; i < items.Length; i++) {
                float itemX = margin + spacing * i;
                // Each item owns one spacing width around its centre. It is visible when that
                // slot, widened by visibilityMargin, overlaps the window from scrollX to scrollX +
                // width.
                float itemMinX = itemX - spacing / 2;
                float itemMaxX = itemX + spacing / 2;
                if (itemMaxX + visibilityMargin >= scrollX && itemMinX - visibilityMargin <= scrollX + scrollWidth) {
                    // inside of scroll rect
                    if (items[i] == null) {
                        items[i] = instantiator.Instantiate(i);
                        // Positioned only once, at creation, at its centre along X with Y at zero.
                        items[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(itemX, 0);
                    }
                    items[i].SetActive(true);
                } else {
                    // outside of scroll rect
                    if (items[i] != null) {
                        items[i].SetActive(false);
                    }
                }
            }
        }

        private float GetScrollX() {
            // Content moves left as the view scrolls right, so negating its X gives the window's
            // left edge in content coordinates.
            return -content.anchoredPosition.x;
        }

        /// <summary>
        /// Rebuilds the items at the current scroll position without resizing or re-centring. It
        /// reads items.Length, so it needs an earlier RefreshForIndex.
        /// </summary>
        public void RefreshInline() {
            ResetState(items.Length);
            UpdateItems();
        }

        public void Update() {
            if (orientation == ScrollOrientation.HORIZONTAL) {
                float currentScrollPosition = GetScrollX();
                float movedScrollDistance = Mathf.Abs(currentScrollPosition - latestScrollPosition);
                if (movedScrollDistance > movementThreshold) {
                    UpdateItems();
                }
            }
        }

        /// <summary>
        /// Inertia is held off while a transition brings the scroll in, and restored when the
        /// transition is done.
        /// </summary>
        public void TransitionInStarting() {
            scrollRect.inertia = false;
        }

        public void TransitionInDone() {
            scrollRect.inertia = true;
        }

    }

}
