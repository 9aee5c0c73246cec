using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.Core {

    /// <summary>
    /// A screen shown by Menus. The transition hooks are called by Menus around each switch.
    /// </summary>
    public class Menu : MonoBehaviour {

        public Menus menus;

        public virtual void TransitionInStarting() {
        }

        public virtual void TransitionInDone() {
        }

        public virtual void TransitionOutStarting() {
        }

        public virtual void TransitionOutDone() {
        }

        /// <summary>
        /// Goes back to the menu this one was opened from.
        /// </summary>
        public virtual void BackButtonPressed() {
            menus.TransitionToPrevious();
        }

        /// <summary>
        /// Sets interactable on every Button under this menu.
        /// </summary>
        public void SetAllButtonsEnabled(bool enabled) {
            foreach (Button button in GetComponentsInChildren<Button>()) {
                button.interactable = enabled;
            }
        }

    }

}
