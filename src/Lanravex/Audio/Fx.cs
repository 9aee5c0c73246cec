using Lanravex.Constants;
using Lanravex.UI.State;
using UnityEngine;

namespace Lanravex.Audio {

    /// <summary>
    /// Plays sound effects on this object's AudioSource unless turned off; on by default, the
    /// setting kept in PlayerPrefs.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class Fx : Enableable {

        public override bool IsEnabled() {
            return PlayerPrefs.GetInt(PrefConstants.KEY_AUDIO_FX_ENABLED, 1) == 1;
        }

        public override void ToggleEnabled() {
            PlayerPrefs.SetInt(PrefConstants.KEY_AUDIO_FX_ENABLED, IsEnabled() ? 0 : 1);
        }

        public void Play(AudioClip clip) {
            if (IsEnabled()) {
                GetComponent<AudioSource>().PlayOneShot(clip);
            }
        }

    }

}
