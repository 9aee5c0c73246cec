/*
 * Abstract component exposing an on/off state that callers can query and toggle.
 */
using UnityEngine;

namespace Lanravex.UI.State {

    public abstract class Enableable : MonoBehaviour {

        public abstract bool IsEnabled();
        
        public abstract void ToggleEnabled();
        
    }

}
