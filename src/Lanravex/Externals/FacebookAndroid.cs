/*
 * Opens the page in the Facebook Android app when it is installed and enabled, and in the browser
 * otherwise. Open stores the callback in static state and marks the state CLICKED. The next resume
 * in OnApplicationPause fires the callback once and returns the state to IDLE.
 */
using System;
using Lanravex.Data.Events;
using UnityEngine;

namespace Lanravex.Externals
{
    public class FacebookAndroid : SocialMedia
    {
        private const string FACEBOOK_ANDROID_APP = "com.facebook.katana";

        private enum State { IDLE, CLICKED }

        private static Callback successCallback;
        /// <summary>
        /// Static and shared by all instances. A second Open before a resume replaces the stored
        /// callback.
        /// </summary>
        private static State state = State.IDLE;

        public void Open(Callback successCallback)
        {
            FacebookAndroid.successCallback = successCallback;

            state = State.CLICKED;
            Application.OpenURL(isAndroidAppInstalled(FACEBOOK_ANDROID_APP)
                ? Facebook.MIDEREX_ANDROID_APP_URI
                : Facebook.MIDEREX_BROWSER_URI);
        }

        private static bool isAndroidAppInstalled(string appId)
        {
            try
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");

                // Flag 0 asks for default application info. An unknown package makes the call
                // throw, and that is caught below.
                AndroidJavaObject appInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", appId, 0);

                return appInfo.Get<bool>("enabled");
            }
            catch (Exception)
            {
                // Any failure, including a missing package, counts as not installed.
                return false;
            }
        }

        public void OnApplicationPause(bool paused)
        {
            // Any resume after a click counts as success, whether or not the page was actually
            // shown.
            if (!paused && state == State.CLICKED)
            {
                successCallback?.Invoke();
                successCallback = null;
                state = State.IDLE;
            }
        }

        public void Update(float time) { }
    }
}
