using UnityEngine;

namespace Lanravex.Items {

    /// <summary>
    /// The hidden and the visible position of a UI element.
    /// </summary>
    public class StatePositions {

        public readonly Vector2 inactive;
        public readonly Vector2 active;

        public StatePositions(Vector2 inactive, Vector2 active) {
            this.inactive = inactive;
            this.active = active;
        }

    }

}
