using UnityEngine;
using Lanravex.UI.State;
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
        /// Sets interactable on every Button under this menu; enabling gives a DisableableButton
        /// back its own state.
        /// </summary>
        public void SetAllButtonsEnabled(bool enabled) {
            foreach (Button button in GetComponentsInChildren<Button>()) {
                DisableableButton disableable = button.GetComponent<DisableableButton>();
                button.interactable = enabled && (disableable == null || disableable.isEnabled);
            }
        }

    }

}
