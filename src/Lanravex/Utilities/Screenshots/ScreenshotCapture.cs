/*
 * When enabled, saves a screenshot each time the mapped key is pressed, to path + fileName + index
 * + ".png". Before capturing, the index is advanced past any file that already exists, so saved
 * shots are not overwritten. It is also incremented after each capture.
 */
using System.IO;
using UnityEngine;

namespace Lanravex.Utilities.Screenshots {
    
    public class ScreenshotCapture : MonoBehaviour {
        public bool enable;
        public int resolutionMultiplier = 1;
        public KeyCode keyMapped = KeyCode.Return;
        public string fileName = "screenshot";
        public string path;

        private int fileIndex;

        void Update() {
            if (enable) {
                if (Input.GetKeyDown(keyMapped)) {
                    CaptureScreenshot();
                }
            }
        }

        private void CaptureScreenshot() {
            while (File.Exists(GetFullPath())) {
                fileIndex++;
            }

            // resolutionMultiplier scales the captured image relative to the screen size.
            ScreenCapture.CaptureScreenshot(GetFullPath(), resolutionMultiplier);
            fileIndex++;
        }

        private string GetFullPath() {
            // path is joined to the file name directly, so it must end with its own separator.
            return path + fileName + fileIndex + ".png";
        }
    }

}
