using System;
using Lanravex.Constants;
using Lanravex.Debugging;
using Lanravex.Utilities.Core;
using UnityEngine;

namespace Lanravex.Assets.Texts.Core {

    /// <summary>
    /// The display language: the debug override when on, else the player's choice, else the
    /// device language.
    /// </summary>
    public static class LanguageCache {

        public static Language GetLanguage() {
            DebugOptions debugOptions = DebugOptions.Get();
            if (debugOptions != null && debugOptions.overrideSystemLanguage) {
                return debugOptions.GetLanguage();
            }
            string saved = PlayerPrefs.GetString(PrefConstants.KEY_LANGUAGE, "");
            return Array.Find(Language.ALL, language => language.isoCode == saved)
                   ?? Language.ForSystemLanguage(Application.systemLanguage);
        }

        /// <summary>
        /// Saves the choice; the texts follow it on their next Update.
        /// </summary>
        public static void ChangeSelectedLanguage(Language language) {
            PlayerPrefs.SetString(PrefConstants.KEY_LANGUAGE, language.isoCode);
        }

        /// <summary>
        /// Position of the current language in Language.ALL, which indexes every text table.
        /// </summary>
        public static int GetLanguageIndex() {
            return Array.IndexOf(Language.ALL, GetLanguage());
        }

    }

}
