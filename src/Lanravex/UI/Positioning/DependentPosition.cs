/*
 * Places a RectTransform at a stored original position plus offsets that depend on whether other
 * game objects are active. Refresh adds each condition's active or inactive delta to
 * originalPosition and writes only the chosen axes. Nothing updates automatically, so Refresh has
 * to be called after the watched objects change.
 */
using Lanravex.Extensions;
using UnityEngine;

namespace Lanravex.UI.Positioning {

    public class DependentPosition : MonoBehaviour {

        public bool applyToX;
        public bool applyToY;
        public Vector2 originalPosition;
        public PositionCondition[] conditions;

        public void Refresh() {
            Vector2 newPosition = originalPosition;
            foreach (PositionCondition condition in conditions) {
                // activeSelf ignores parents, so an object hidden only by an inactive parent still
                // counts as active.
                newPosition += condition.gameObject.activeSelf ? condition.activeDelta : condition.inactiveDelta;
            }
            
            RectTransform rectTransform = GetComponent<RectTransform>();
            
            if (applyToX) {
                rectTransform.anchoredPosition = rectTransform.anchoredPosition.WithX(newPosition.x);
            }
            
            if (applyToY) {
                rectTransform.anchoredPosition = rectTransform.anchoredPosition.WithY(newPosition.y);
            }
        }
        
    }

    /// <summary>
    /// One watched object, with the offset to add when it is active and the offset to add when it
    /// is not.
    /// </summary>
    [System.Serializable]
    public class PositionCondition {
        
        public GameObject gameObject;
        public Vector2 activeDelta;
        public Vector2 inactiveDelta;
        
    }
    
}
