/*
 * Keeps a Button's interactable flag in step with isEnabled. It applies the inspector value on
 * Awake and again on each SetEnabled call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.State {

    [RequireComponent(typeof(Button))]
    public class DisableableButton : MonoBehaviour {

        public bool isEnabled;

        protected virtual void Awake() {
            GetComponent<Button>().interactable = isEnabled;
        }

        public void SetEnabled(bool enabled) {
            this.isEnabled = enabled;
            GetComponent<Button>().interactable = enabled;
        }

    }

}
