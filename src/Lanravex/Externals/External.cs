using Lanravex.Data.Events;
using UnityEngine;

namespace Lanravex.Externals {
    /// <summary>
    /// Opens outside pages: rating, social media, website and privacy policy. Callbacks run when
    /// the player comes back to the app.
    /// </summary>
    public class External : MonoBehaviour {
        public static readonly SocialMedia FACEBOOK = new FacebookAndroid();
        public static readonly SocialMedia TWITTER = new BrowserSocialMedia("https://twitter.com/examplestudio");
        public static readonly SocialMedia INSTAGRAM = new BrowserSocialMedia("https://www.instagram.com/examplestudio");

        private const string RATE_URI = "https://play.google.com/store/apps/details?id=com.examplestudio.game";
        private const string WEBSITE_URI = "https://www.example.com";
        private const string PRIVACY_POLICY_URI = "https://www.example.com/privacy";

        /// <summary>
        /// The page opened last; it is told when the player comes back.
        /// </summary>
        private SocialMedia opened;

        public void Rate(Callback callback) {
            OpenSocialMedia(new BrowserSocialMedia(RATE_URI), callback);
        }

        public void OpenSocialMedia(SocialMedia socialMedia, Callback callback) {
            opened = socialMedia;
            socialMedia.Open(callback);
        }

        public void OpenWebsite() {
            Application.OpenURL(WEBSITE_URI);
        }

        public void OpenPrivacyPolicy() {
            Application.OpenURL(PRIVACY_POLICY_URI);
        }

        private void OnApplicationPause(bool paused) {
            opened?.OnApplicationPause(paused);
        }
    }
}
