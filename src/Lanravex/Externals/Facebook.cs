/*
 * Holds the page addresses for the Facebook links: one for the browser and one each for the
 * Android and iOS apps.
 */
namespace Lanravex.Externals
{
    public static class Facebook
    {
        internal const string MIDEREX_BROWSER_URI = "https://www.facebook.com/examplestudio";
        internal const string MIDEREX_ANDROID_APP_URI = "fb://page/000000000000000";
        internal const string MIDEREX_IOS_APP_URI = "fb://profile/000000000000000";
    }
}
