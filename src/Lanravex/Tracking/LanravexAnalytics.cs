using UnityEngine;

namespace Lanravex.Tracking {

    /// <summary>
    /// Base of the game's analytics; events are sent only while isEnabled (on by default).
    /// </summary>
    public class LanravexAnalytics : MonoBehaviour {

        [SerializeField] protected bool isEnabled = true;

    }

}
