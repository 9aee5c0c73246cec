using Lanravex.Constants;
using Lanravex.Utilities.Core;
using UnityEngine;

namespace Lanravex.Debugging {

    /// <summary>
    /// Debug switches, on the object tagged LanravexTags.DEBUG_OPTIONS.
    /// </summary>
    public class DebugOptions : MonoBehaviour {

        public bool overrideSystemLanguage;
        public LanguageEnum languageEnum;

        /// <summary>
        /// Null when there is no such object.
        /// </summary>
        public static DebugOptions Get() {
            GameObject gameObject = GameObject.FindGameObjectWithTag(LanravexTags.DEBUG_OPTIONS);
            return gameObject == null ? null : gameObject.GetComponent<DebugOptions>();
        }

        /// <summary>
        /// The override language when on, else the device language.
        /// </summary>
        public Language GetLanguage() {
            return overrideSystemLanguage
                ? Language.ForEnum(languageEnum)
                : Language.ForSystemLanguage(Application.systemLanguage);
        }

    }

}
