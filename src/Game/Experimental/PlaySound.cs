/*
 * Mutes the attached AudioSource once, in Awake, when the stored effects preference is 0; a
 * missing key counts as 1, meaning not muted.
 */
using Lanravex.Constants;
using UnityEngine;

namespace Game.Experimental
{
    public class PlaySound : MonoBehaviour
    {
        AudioSource audioSource;

        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.mute = PlayerPrefs.GetInt(PrefConstants.KEY_AUDIO_FX_ENABLED, 1) == 0;
        }
    }
}
