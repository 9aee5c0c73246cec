using Lanravex.Assets.Texts.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Lanravex.Assets.Texts.Components {

    /// <summary>
    /// Fills a template such as "Level {0}" in the current language into this object's Text.
    /// templates is indexed like Language.ALL.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedTemplateText : MonoBehaviour {

        public string[] templates;

        private int value;
        private int renderedLanguage = -1;

        private void OnEnable() {
            Render();
        }

        /// <summary>
        /// Follows a language change, such as one made with the debug language keys.
        /// </summary>
        private void Update() {
            if (renderedLanguage != LanguageCache.GetLanguageIndex()) {
                Render();
            }
        }

        public void Populate(int value) {
            this.value = value;
            Render();
        }

        private void Render() {
            renderedLanguage = LanguageCache.GetLanguageIndex();
            GetComponent<Text>().text = string.Format(templates[renderedLanguage], value);
        }

    }

}
