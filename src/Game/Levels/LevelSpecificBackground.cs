/*
 * Shows one tile of a background texture atlas per level by offsetting the mesh UVs. Awake stores
 * the original UVs, so each call offsets from them instead of adding to earlier shifts.
 */
using Lanravex.Levels.Core;
using Game.Assets;
using UnityEngine;

namespace Game.Levels
{
    public class LevelSpecificBackground : MonoBehaviour
    {
        public int uCount;
        public int vCount;

        private Vector2[] originalUvs;

        private void Awake()
        {
            originalUvs = GetComponent<MeshFilter>().mesh.uv;
        }

        public void SetBackgroundForLevel(LevelId levelId, Theme theme)
        {
            var meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.material = theme.backgroundMaterial;

            int levelNoOneBased = levelId.levelNo;
            // The levels cycle through the tiles. Example: uCount 4, vCount 2 and level 10 give
            // (10 - 1) % 8 = 1, so uIndex 1, vIndex 0, uStart 0.25 and vStart 0.
            int tileIndex = (levelNoOneBased - 1) % (uCount * vCount);

            Mesh mesh = GetComponent<MeshFilter>().mesh;
            var uvs = new Vector2[originalUvs.Length];

            int uIndex = tileIndex % uCount;
            int vIndex = tileIndex / uCount;
            float uStart = (float) uIndex / uCount;
            // The v offset is negative, so each later row of tiles is taken from further down the
            // texture.
            float vStart = (float) -vIndex / vCount;

            for (var i = 0; i < uvs.Length; i++)
            {
                uvs[i] = originalUvs[i] + new Vector2(uStart, vStart);
            }

            mesh.uv = uvs;
        }
    }
}
