/*
 * Asset bundling the prefabs, particles, button color and background material that give levels one
 * visual style.
 */
using UnityEngine;

namespace Game.Assets {

    [CreateAssetMenu]
    public class Theme : ScriptableObject {

        public GameObject slotPrefab;
        public GameObject wallPrefab;
        public GameObject environmentParticles;
        public Color levelButtonColor;
        public Material backgroundMaterial;

    }

}
