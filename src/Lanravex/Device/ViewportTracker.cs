using UnityEngine;

namespace Lanravex.Device {

    /// <summary>
    /// Notices changes of the screen size between polls.
    /// </summary>
    public class ViewportTracker {

        private int width = -1;
        private int height = -1;

        /// <summary>
        /// True on the first call and whenever the screen size differs from the previous call.
        /// </summary>
        public bool HasChanged() {
            bool changed = Screen.width != width || Screen.height != height;
            width = Screen.width;
            height = Screen.height;
            return changed;
        }

    }

}
