using UnityEngine;

namespace Game.Experimental
{
    /// <summary>
    /// Mutes this AudioSource when the sound-effects preference is off.
    /// </summary>
    public class PlaySound : MonoBehaviour
    {
        AudioSource audioSource;

        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            // A missing preference reads as 1, so sound is on by default.
            audioSource.mute = PlayerPrefs.GetInt("lanravex_audio_fx_enabled", 1) == 0;
        }
    }
}
