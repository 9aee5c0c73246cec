using Lanravex.Data.Events;
using UnityEngine;

namespace Lanravex.Externals {
    /// <summary>
    /// A page opened in the browser; returning to the app after Open counts as success.
    /// </summary>
    public class BrowserSocialMedia : SocialMedia {
        private readonly string uri;
        private Callback successCallback;

        public BrowserSocialMedia(string uri) {
            this.uri = uri;
        }

        public void Open(Callback successCallback) {
            this.successCallback = successCallback;
            Application.OpenURL(uri);
        }

        public void OnApplicationPause(bool paused) {
            if (paused || successCallback == null) return;
            var callback = successCallback;
            successCallback = null;
            callback();
        }

        /// <summary>
        /// Nothing is timed.
        /// </summary>
        public void Update(float time) { }
    }
}
