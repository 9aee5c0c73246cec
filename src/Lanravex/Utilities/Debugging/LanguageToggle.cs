/*
 * Debug keyboard control for the language. Tab cycles forward through Language.ALL and Shift+Tab
 * cycles backward, wrapping at either end. Each language's own key jumps straight to that
 * language. Either way, it turns on the system-language override in DebugOptions and stores the
 * chosen enum there.
 */
using System;
using Lanravex.Debugging;
using Lanravex.Utilities.Core;
using UnityEngine;

namespace Lanravex.Utilities.Debugging {

    public class LanguageToggle : MonoBehaviour {
        
        private DebugOptions debugOptions;

        private void Awake() {
            debugOptions = DebugOptions.Get();
        }

        private void Update() {
            if (Input.GetKeyDown(KeyCode.Tab)) {
                debugOptions.overrideSystemLanguage = true;
                Language language = debugOptions.GetLanguage();
                int index = Array.IndexOf(Language.ALL, language);
                // A current language not found in ALL restarts the cycle at the first entry.
                if (index >= 0) {
                    if (Input.GetKey(KeyCode.LeftShift)) {
                        index -= 1;
                    } else {
                        index += 1;
                    }
                } else {
                    index = 0;
                }
                // For example, Shift+Tab at index 0 gives -1, which wraps to 12, the last of the
                // 13 languages.
                while (index < 0) {
                    index += Language.ALL.Length;
                }
                while (index >= Language.ALL.Length) {
                    index -= Language.ALL.Length;
                }
                debugOptions.languageEnum = Language.ALL[index].enumValue;
            }
            
            foreach (Language candidateLanguage in Language.ALL) {
                if (Input.GetKeyDown(candidateLanguage.toggleKeyCode)) {
                    debugOptions.overrideSystemLanguage = true;
                    debugOptions.languageEnum = candidateLanguage.enumValue;
                }
            }
        }

    }

}
