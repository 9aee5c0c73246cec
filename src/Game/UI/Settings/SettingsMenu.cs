/*
 * The settings screen. It toggles sound effects and music, refreshing every indicator on entry and
 * after each toggle. It also opens the language menu, the website and the privacy policy, and
 * restores purchases. Returning saves preferences before going back to the main menu.
 */
using Lanravex.Audio;
using Lanravex.Externals;
using Lanravex.IAP;
using Lanravex.UI.Core;
using Lanravex.UI.State;
using Game.UI.LanguageSelect;
using Game.UI.Main;
using UnityEngine;

namespace Game.UI.Settings {
    public class SettingsMenu : Menu {
        public Fx fx;
        public Music music;
        public ColorEnabledIndicator[] enabledIndicators;
        public External external;
        public Purchases purchases;

        public override void TransitionInStarting() {
            RefreshEnabledIndicators();
        }

        private void RefreshEnabledIndicators() {
            // Every indicator is refreshed rather than only the one toggled.
            foreach (var enabledIndicator in enabledIndicators) enabledIndicator.Refresh();
        }

        public void ToggleFxClicked() {
            fx.ToggleEnabled();
            RefreshEnabledIndicators();
        }

        public void ToggleMusicClicked() {
            music.ToggleEnabled();
            RefreshEnabledIndicators();
        }

        public void LanguageClicked() {
            menus.Transition<LanguageMenu>(null);
        }

        public void WebsiteClicked() {
            external.OpenWebsite();
        }

        public void PrivacyPolicyClicked() {
            external.OpenPrivacyPolicy();
        }

        public void RestorePurchasesClicked() {
            purchases.RestorePurchases();
        }

        public void ReturnClicked() {
            // PlayerPrefs.Save writes pending preference changes to disk. Doing it on leaving
            // means settings changed here persist without waiting for the application to quit.
            PlayerPrefs.Save();
            menus.Transition<MainMenu>(null);
        }
    }
}
