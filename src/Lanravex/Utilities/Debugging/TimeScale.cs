/*
 * Forces Unity's global Time.timeScale to the inspector value on Awake and again every frame,
 * overriding any other change.
 */
using UnityEngine;

namespace Lanravex.Utilities.Debugging {

    public class TimeScale : MonoBehaviour {

        public float timeScale;

        private void Awake() {
            Time.timeScale = timeScale;
        }

        public void Update() {
            Time.timeScale = timeScale;
        }

    }

}
