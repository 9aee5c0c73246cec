/*
 * Lets the player pick a language. Every LanguageButton child is refreshed when the menu starts
 * appearing and again after each selection, so the buttons follow the stored choice. Return goes
 * back to the settings menu.
 */
using Lanravex.Assets.Texts.Core;
using Lanravex.UI.Core;
using Lanravex.Utilities.Core;
using Game.UI.Settings;

namespace Game.UI.LanguageSelect {
    public class LanguageMenu : Menu {
        public override void TransitionInStarting() {
            RefreshLanguageButtons();
        }

        private void RefreshLanguageButtons() {
            var languageButtons = GetComponentsInChildren<LanguageButton>();
            foreach (var languageButton in languageButtons) languageButton.Refresh();
        }

        public void LanguageSelected(LanguageButton button) {
            // Maps the button's enum value to a Language before it is stored as the selection.
            var language = Language.ForEnum(button.language);
            LanguageCache.ChangeSelectedLanguage(language);
            RefreshLanguageButtons();
        }

        public void ReturnClicked() {
            menus.Transition<SettingsMenu>(null);
        }
    }
}
