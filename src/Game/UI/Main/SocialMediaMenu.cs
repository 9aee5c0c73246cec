/*
 * Shows or hides a group of transition buttons together. The visible flag tracks the last
 * requested state, so toggling flips it. HideInstantly resets the flag to hidden and hides every
 * button without animation.
 */
using Lanravex.UI.State;
using UnityEngine;

namespace Game.UI.Main {
    public class SocialMediaMenu : MonoBehaviour {
        private bool visible;

        public TransitionButton[] buttons;

        public void HideInstantly() {
            visible = false;
            for (var i = 0; i < buttons.Length; i++)
                buttons[i].SetVisibleInstant(false);
        }

        public void ToggleAnimating() {
            visible = !visible;
            SetButtonsVisibleAnimating(visible);
        }

        private void SetButtonsVisibleAnimating(bool visible) {
            for (var i = 0; i < buttons.Length; i++)
                buttons[i].SetVisibleAnimating(visible);
        }
    }
}
