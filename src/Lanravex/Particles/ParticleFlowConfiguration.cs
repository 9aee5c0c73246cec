using Lanravex.Data.Events;
using Lanravex.Extensions;
using UnityEngine;

namespace Lanravex.Particles {

    /// <summary>
    /// Starts a particle effect from particlePrefab under parent; CleanUp removes those started.
    /// </summary>
    public class ParticleFlowConfiguration : MonoBehaviour {

        public GameObject particlePrefab;
        public GameObject parent;

        public void StartFlow() {
            Instantiate(particlePrefab, parent.transform);
        }

        public void CleanUp() {
            parent.ClearChildren(DestroyStrategy.SAFE);
        }

    }

}
