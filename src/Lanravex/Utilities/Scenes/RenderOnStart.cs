/*
 * Enables the attached MeshRenderer when Start runs, whatever its state in the scene.
 */
using UnityEngine;

namespace Lanravex.Utilities.Scenes {

    public class RenderOnStart : MonoBehaviour {

        private void Start() {
            GetComponent<MeshRenderer>().enabled = true;
        }

    }

}
