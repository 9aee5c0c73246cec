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
        private bool populated;
        private int renderedLanguage = -1;

        private void OnEnable() {
            Render();
        }

        /// <summary>
        /// Follows a language change made elsewhere, such as the debug language keys.
        /// </summary>
        private void Update() {
            if (renderedLanguage != LanguageCache.GetLanguageIndex()) {
                Render();
            }
        }

        public void Populate(int value) {
            this.value = value;
            populated = true;
            Render();
        }

        /// <summary>
        /// Does nothing until populated.
        /// </summary>
        public void Render() {
            renderedLanguage = LanguageCache.GetLanguageIndex();
            if (populated) {
                GetComponent<Text>().text = string.Format(templates[LanguageCache.GetLanguageIndex()], value);
            }
        }

    }

}
