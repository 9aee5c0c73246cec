/*
 * Shows a RegeneratingItem's remaining count in the attached Text. It polls every frame and
 * rewrites the text only when the number changes.
 */
using Lanravex.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.State {

    [RequireComponent(typeof(Text))]
    public class Counter : MonoBehaviour {

        public RegeneratingItem item;
        
        private Text text;
        private int value;
        
        /// <summary>
        /// -1 never matches an accepted value, so the first non-negative count is always written.
        /// </summary>
        private int previousValue = -1;
        
        private void Awake() {
            text = GetComponent<Text>();
            SetValue(item.Remaining());
        }

        private void Update() {
            SetValue(item.Remaining());
        }

        private void SetValue(int value) {
            // Negative counts are ignored, leaving the previous text in place.
            if (value < 0) return;
            if (value == previousValue) return;
            
            this.value = value;
            text.text = this.value.ToString();
            previousValue = value;
        }
        
    }

}
