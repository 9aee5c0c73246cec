/*
 * Frames a level by moving this object to the centre of the level's platforms and pulling the
 * child camera back along local Z. The distance grows with the level's width and is then scaled
 * for screens taller or wider than a standard aspect. PositionForLevel remembers the level, so
 * Update can repeat the fit whenever the viewport tracker reports a change.
 */
using System;
using Lanravex.Data.Core;
using Lanravex.Device;
using Game.Levels;
using UnityEngine;

namespace Game.Cameras {

    public class CameraPositioner : MonoBehaviour {

        public Camera theCamera;
        public Span levelWidthSpan;
        public Span cameraZSpan;
        public float standardAspect;
        public float tallExtremeAspect;
        public float tallExtremeZMultiplier;
        public float wideExtremeAspect;
        public float wideExtremeZMultiplier;

        /// <summary>
        /// Null until PositionForLevel is first called, and Update does nothing before then.
        /// </summary>
        private LevelBlueprint level;
        
        ViewportTracker viewportTracker = new ViewportTracker();

        public void Update() {
            if (viewportTracker.HasChanged() && level != null) {
                PositionForLevel(level);
            }
        }

        public void PositionForLevel(LevelBlueprint level) {
            this.level = level;
            
            PositionCameraLookAt(level, out int minXMinusZ, out int maxXMinusZ);
            SetCameraDistance(minXMinusZ, maxXMinusZ);
        }

        /// <summary>
        /// Bounds are taken on the diagonals x-z and x+z rather than on x and z. The level array
        /// must contain at least one platform, because its first entry seeds the bounds.
        /// </summary>
        private void PositionCameraLookAt(LevelBlueprint level, out int minXMinusZ, out int maxXMinusZ) {
            PlatformBlueprint firstPlatform = level.platforms[0];
            minXMinusZ = firstPlatform.x - firstPlatform.z;
            maxXMinusZ = minXMinusZ;
            int minXPlusZ = firstPlatform.x + firstPlatform.z;
            int maxXPlusZ = minXPlusZ;

            foreach (PlatformBlueprint platform in level.platforms) {
                int xMinusZ = platform.x - platform.z;
                int xPlusZ = platform.x + platform.z;
                minXMinusZ = Math.Min(minXMinusZ, xMinusZ);
                maxXMinusZ = Math.Max(maxXMinusZ, xMinusZ);
                minXPlusZ = Math.Min(minXPlusZ, xPlusZ);
                maxXPlusZ = Math.Max(maxXPlusZ, xPlusZ);
            }

            float centerXMinusZ = (minXMinusZ + maxXMinusZ) / 2f;
            float centerXPlusZ = (minXPlusZ + maxXPlusZ) / 2f;

            // Converts the diagonal centre back to x and z. For example, platforms at (0,0) and
            // (2,0) give centres u=1 and v=1, so x=1 and z=0.
            float x = (centerXMinusZ + centerXPlusZ) / 2;
            float z = centerXPlusZ - x;

            transform.position = new Vector3(x, 0, z);
        }

        private void SetCameraDistance(int minXMinusZ, int maxXMinusZ) {
            // The width is counted in cells across the x-z diagonal. For example, a minimum of 0
            // and a maximum of 2 give a width of 3.
            int width = 1 + maxXMinusZ - minXMinusZ;
            float levelSpanProgress = levelWidthSpan.GetProgress(width);
            // Negated so the camera sits behind the look-at point.
            float cameraZ = -Mathf.Lerp(cameraZSpan.from, cameraZSpan.to, levelSpanProgress);
            
            float aspectZMultiplier = CalculateAspectRatioZMultiplier();
            float aspectCorrectedCameraZ = cameraZ * aspectZMultiplier;

            theCamera.transform.localPosition = new Vector3(0, 0, aspectCorrectedCameraZ);
        }

        private float CalculateAspectRatioZMultiplier() {
            float currentAspect = (float) Screen.width / Screen.height;
            float zMultiplier = 1;
            if (currentAspect < standardAspect) {
                // The offset past the standard aspect is expressed as a fraction of the distance
                // to the extreme aspect. For example, standard 0.5625, tall extreme 0.45 and
                // current 0.50625 give p = 0.5, which lands halfway to tallExtremeZMultiplier.
                // Mathf.Lerp clamps p, so screens beyond an extreme get that extreme's multiplier.
                float p = (standardAspect - currentAspect) / (standardAspect - tallExtremeAspect);
                zMultiplier = Mathf.Lerp(1, tallExtremeZMultiplier, p);
            } else if (currentAspect > standardAspect) {
                float p = (currentAspect - standardAspect) / (wideExtremeAspect - standardAspect);
                zMultiplier = Mathf.Lerp(1, wideExtremeZMultiplier, p);
            }
            return zMultiplier;
        }

        /// <summary>
        /// Puts both the pivot and the camera back at their origins. The stored level is kept.
        /// </summary>
        public void Reset() {
            transform.position = Vector3.zero;
            theCamera.transform.localPosition = Vector3.zero;
        }
        
    }

}
