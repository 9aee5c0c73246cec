/*
 * Tints the attached Graphic with one of two colors, depending on an Enableable's state. It
 * updates only when Refresh is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.UI.State {

    [RequireComponent(typeof(Graphic))]
    public class ColorEnabledIndicator : MonoBehaviour {

        public Enableable enableable;
        public Color enabledColor;
        public Color disabledColor;

        public void Refresh() {
            GetComponent<Graphic>().color = enableable.IsEnabled() ? enabledColor : disabledColor;
        }

    }

}
