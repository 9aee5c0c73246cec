using Lanravex.Constants;
using Lanravex.UI.State;
using UnityEngine;

namespace Lanravex.Audio {

    /// <summary>
    /// Loops the clip of this object's AudioSource while turned on; on by default, the setting
    /// kept in PlayerPrefs.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class Music : Enableable {

        private void Start() {
            GetComponent<AudioSource>().loop = true;
            Refresh();
        }

        public override bool IsEnabled() {
            return PlayerPrefs.GetInt(PrefConstants.KEY_AUDIO_MUSIC_ENABLED, 1) == 1;
        }

        public override void ToggleEnabled() {
            PlayerPrefs.SetInt(PrefConstants.KEY_AUDIO_MUSIC_ENABLED, IsEnabled() ? 0 : 1);
            Refresh();
        }

        private void Refresh() {
            AudioSource source = GetComponent<AudioSource>();
            if (IsEnabled()) {
                source.Play();
            } else {
                source.Stop();
            }
        }

    }

}
