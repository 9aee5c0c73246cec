/*
 * Contract for opening social media with a success callback, plus hooks for application pause and
 * per-frame updates.
 */
using Lanravex.Data.Events;

namespace Lanravex.Externals {
    public interface SocialMedia {
        void Open(Callback successCallback);
        void OnApplicationPause(bool paused);
        void Update(float time);
    }
}
